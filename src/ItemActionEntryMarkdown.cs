/// <summary>
/// Context action that lowers the markup of a trader item slot and refreshes the trader views.
/// </summary>
public class ItemActionEntryMarkdown : BaseItemActionEntry
{
	private bool isOwnerOrRenter;

	public ItemActionEntryMarkdown(XUiController _controller)
		: base(_controller, "", "ui_game_symbol_sale", GamepadShortCut.None, "", "ui_denied")
	{
		string playerId = GamePrefs.GetString(EnumGamePrefs.PlayerId);
		// The label text is formatted with 20 as its argument.
		ActionName = string.Format(Localization.Get("xuiTraderDecreasePriceLabel"), 20);
		if (controller.xui.Trader.TraderTileEntity is TileEntityVendingMachine)
		{
			bool playerOwned = controller.xui.Trader.Trader.TraderInfo.PlayerOwned;
			bool rentable = controller.xui.Trader.Trader.TraderInfo.Rentable;
			// True only when the trader tile entity is a vending machine that is player-owned or
			// rentable and that allows the local player id from GamePrefs; any other trader gives
			// false.
			isOwnerOrRenter = (playerOwned || rentable) && (controller.xui.Trader.TraderTileEntity as TileEntityVendingMachine).IsUserAllowed(playerId);
		}
		else
		{
			isOwnerOrRenter = false;
		}
	}

	/// <summary>
	/// Lowers the markup for this entry's slot, then refreshes the item's info window and the
	/// trader item list so the new price shows.
	/// </summary>
	public override void OnActivated()
	{
		XUiC_TraderItemEntry xUiC_TraderItemEntry = (XUiC_TraderItemEntry)base.ItemController;
		base.ItemController.xui.Trader.Trader.DecreaseMarkup(xUiC_TraderItemEntry.SlotIndex);
		xUiC_TraderItemEntry.InfoWindow.RefreshBindings();
		base.ItemController.xui.Trader.TraderWindowGroup.RefreshTraderItems();
		Audio.Manager.PlayInsidePlayerHead("ui_trader_purchase");
	}
}
