/// <summary>The trading window group: the trader's stock beside the player's items.</summary>
public class XUiC_TraderWindowGroup : XUiController
{
	public void RefreshTraderItems()
	{
		this.GetChildByType<XUiC_TraderWindow>().RefreshTraderItems();
	}
}
