/// <summary>The trading window group: the trader's stock beside the player's items.</summary>
public class XUiC_TradingWindow : XUiController
{
	public static string ID = "trader";

	public void RefreshTraderItems()
	{
		this.GetChildByType<XUiC_TraderWindow>().RefreshTraderItems();
	}
}
