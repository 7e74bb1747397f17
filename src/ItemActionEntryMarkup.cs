/// <summary>
/// Context action that raises the markup of a trader item slot and refreshes the trader views.
/// </summary>
public class ItemActionEntryMarkup : BaseItemActionEntry
{
	private bool isOwnerOrRenter;

	public ItemActionEntryMarkup(XUiController _controller)
		: base(_controller, "", "ui_icon_op_cog", GamepadShortCut.None, "", "ui_denied")
	{
		string playerId = GamePrefs.GetString(EnumGamePrefs.PlayerId);
		// The label is the increase-price text, with the 20% step.
		ActionName = string.Format(Localization.Get("xuiTraderIncreasePriceLabel"), 20);
		if (controller.xui.Trader.TraderTileEntity is TileEntityVendingMachine)
		{
			bool playerOwned = controller.xui.Trader.Trader.TraderInfo.PlayerOwned;
			bool rentable = controller.xui.Trader.Trader.TraderInfo.Rentable;
			// True only for a player-owned or rentable vending machine that allows the local
			// player id; any other trader tile entity gives false.
			isOwnerOrRenter = (playerOwned || rentable) && (controller.xui.Trader.TraderTileEntity as TileEntityVendingMachine).IsUserAllowed(playerId);
		}
		else
		{
			isOwnerOrRenter = false;
		}
	}

	/// <summary>
	/// Raises the markup for this entry's slot, then refreshes the item's info window and the
	/// trader item list so the new price shows.
	/// </summary>
	public override void OnActivated()
	{
		XUiC_TraderItemEntry xUiC_TraderItemEntry = (XUiC_TraderItemEntry)base.ItemController;
		base.ItemController.xui.Trader.Trader.IncreaseMarkup(xUiC_TraderItemEntry.SlotIndex);
		xUiC_TraderItemEntry.InfoWindow.RefreshBindings();
		base.ItemController.xui.Trader.TraderWindowGroup.RefreshTraderItems();
		Audio.Manager.PlayInsidePlayerHead("ui_trader_purchase");
	}
}
