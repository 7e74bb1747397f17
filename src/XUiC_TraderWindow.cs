/// <summary>The trader's stock: each of its item entries shows a stack of the stock, by slot.</summary>
public class XUiC_TraderWindow : XUiController
{
	public void RefreshTraderItems()
	{
		XUiController[] entries = this.GetChildrenByType<XUiC_TraderItemEntry>();
		for (int i = 0; i < entries.Length; i++)
		{
			XUiC_TraderItemEntry entry = (XUiC_TraderItemEntry)entries[i];
			entry.TraderWindow = this;
			entry.SlotIndex = i;
			entry.Item = i < this.xui.Trader.Trader.PrimaryInventory.Count ? this.xui.Trader.Trader.PrimaryInventory[i] : null;
		}
	}

	/// <summary>Shows the trader anew after a change such as a rent.</summary>
	public void Refresh()
	{
		this.RefreshBindings(false);
		this.RefreshTraderItems();
	}
}
