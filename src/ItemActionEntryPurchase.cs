/*
 * Builds the buy action for a trader item entry. The constructor records whether the player owns
 * or rents a vending machine. That flag splits both methods: owners take stock for free, while
 * other players pay in the trader's currency item. RefreshEnabled enables the action from the
 * counter value and, for buyers, from the currency they hold. OnActivated enforces the economic
 * bundle size, moves items and currency, lowers the trader's stock and refreshes the trader
 * window.
 */
using System;
using UnityEngine;

public class ItemActionEntryPurchase : BaseItemActionEntry
{
	private bool isOwnerOrRenter;

	/// <summary>
	/// isOwnerOrRenter is true only for a vending machine that is player-owned or rentable and that
	/// allows this player's id; it also switches label and icon to the labour variant.
	/// </summary>
	public ItemActionEntryPurchase(XUiController _controller)
		: base(_controller, "xuiPurchase", "ui_game_symbol_shopping_cart", GamepadShortCut.None, "", "ui_denied")
	{
		string playerId = GamePrefs.GetString(EnumGamePrefs.PlayerId);
		if (controller.xui.Trader.TraderTileEntity is TileEntityVendingMachine)
		{
			bool playerOwned = controller.xui.Trader.Trader.TraderInfo.PlayerOwned;
			bool rentable = controller.xui.Trader.Trader.TraderInfo.Rentable;
			isOwnerOrRenter = (playerOwned || rentable) && (controller.xui.Trader.TraderTileEntity as TileEntityVendingMachine).IsUserAllowed(playerId);
		}
		else
		{
			isOwnerOrRenter = false;
		}
		if (isOwnerOrRenter)
		{
			ActionName = Localization.Get("xuiTraderLabourLabel");
			IconName = "ui_icon_op_pickup_14x17";
		}
		else
		{
			ActionName = Localization.Get("xuiPurchase");
			IconName = "ui_game_symbol_shopping_cart";
		}
	}

	/// <summary>
	/// Buyers need a counter above zero and at least the buy price for that count, in currency, in
	/// their inventory; owners only need a counter above zero.
	/// </summary>
	public override void RefreshEnabled()
	{
		XUiC_TraderItemEntry xUiC_TraderItemEntry = (XUiC_TraderItemEntry)base.ItemController;
		int count = xUiC_TraderItemEntry.InfoWindow.BuySellCounter.Count;
		if (isOwnerOrRenter)
		{
			base.Enabled = count > 0;
			return;
		}
		XUi xUi = base.ItemController.xui;
		XUiM_PlayerInventory playerInventory = xUi.PlayerInventory;
		ItemStack item = xUiC_TraderItemEntry.Item.Clone();
		ItemClass forId = ItemClass.GetForId(item.itemValue.type);
		int buyPrice = XUiM_Trader.GetBuyPrice(base.ItemController.xui, item.itemValue, count, forId, xUiC_TraderItemEntry.SlotIndex);
		ItemValue item2 = ItemClass.GetItem(TraderInfo.CurrencyItem);
		base.Enabled = count > 0 && playerInventory.GetItemCount(item2) >= buyPrice;
	}

	public override void OnActivated()
	{
		ItemStack item = ((XUiC_TraderItemEntry)base.ItemController).Item.Clone();
		ItemClass forId = ItemClass.GetForId(item.itemValue.type);
		ItemValue itemValue = item.itemValue;
		int num = ((XUiC_TraderItemEntry)base.ItemController).InfoWindow.BuySellCounter.Count;
		int buyPrice = XUiM_Trader.GetBuyPrice(base.ItemController.xui, item.itemValue, num, forId, ((XUiC_TraderItemEntry)base.ItemController).SlotIndex);
		XUi xUi = base.ItemController.xui;
		XUiM_PlayerInventory playerInventory = xUi.PlayerInventory;
		int num2 = 1;
		// Blocks take their bundle size from the block list, other items from the item class.
		int num3 = ((!forId.IsBlock()) ? forId.EconomicBundleSize : Block.list[itemValue.type].EconomicBundleSize);
		// A count that is not a multiple is rounded down and rejected. For example, count 7 with
		// bundle size 5 leaves remainder 2, so the counter becomes 5 and the method returns before
		// refreshing the trader items.
		int num4 = num % num3;
		if (num4 != 0)
		{
			GameManager.ShowTooltip(xUi.playerUI.entityPlayer, string.Format(Localization.Get("xuiTraderPurchaseMultOf"), num3));
			num -= num4;
			((XUiC_TraderItemEntry)base.ItemController).InfoWindow.BuySellCounter.Count = num;
			Audio.Manager.PlayInsidePlayerHead("ui_denied");
			return;
		}
		else if (isOwnerOrRenter)
		{
			// Owner path: items go straight to the inventory with no payment, and the stock only
			// changes if AddItem succeeds.
			if (playerInventory.AddItem(new ItemStack(item.itemValue, num)))
			{
				ItemStack item2 = ((XUiC_TraderItemEntry)base.ItemController).Item;
				item2.count -= num;
				((XUiC_TraderItemEntry)base.ItemController).InfoWindow.BuySellCounter.MaxCount -= num;
				((XUiC_TraderItemEntry)base.ItemController).Refresh();
				// An emptied stack leaves the trader inventory, and the markup for its slot is
				// dropped.
				if (item2.count == 0)
				{
					base.ItemController.xui.Trader.Trader.PrimaryInventory.Remove(item2);
					base.ItemController.xui.Trader.Trader.RemoveMarkup(((XUiC_TraderItemEntry)base.ItemController).SlotIndex);
				}
				Audio.Manager.PlayInsidePlayerHead("ui_trader_sell");
			}
		}
		else
		{
			ItemValue item3 = ItemClass.GetItem(TraderInfo.CurrencyItem);
			ItemStack itemStack = new ItemStack(item3, buyPrice);
			// item is a clone, so setting its count leaves the trader's stack unchanged until it
			// is lowered below.
			item.count = num;
			// CanSwapItems checks the exchange first, and if it fails the player is told the
			// inventory is full. If AddItem then fails, no currency is taken.
			if (playerInventory.CanSwapItems(itemStack, item))
			{
				if (playerInventory.AddItem(item, false))
				{
					playerInventory.RemoveItem(itemStack);
					base.ItemController.xui.Trader.Trader.AvailableMoney += buyPrice;
					ItemStack item4 = ((XUiC_TraderItemEntry)base.ItemController).Item;
					item4.count -= num;
					((XUiC_TraderItemEntry)base.ItemController).InfoWindow.BuySellCounter.MaxCount -= num;
					((XUiC_TraderItemEntry)base.ItemController).Refresh();
					if (item4.count == 0)
					{
						base.ItemController.xui.Trader.Trader.PrimaryInventory.Remove(item4);
						base.ItemController.xui.Trader.Trader.RemoveMarkup(((XUiC_TraderItemEntry)base.ItemController).SlotIndex);
					}
					if ((UnityEngine.Object)base.ItemController.xui.Trader.TraderEntity != (UnityEngine.Object)null)
					{
						EntityPlayer directEntity = xUi.playerUI.entityPlayer;
						Skill skillByName = directEntity.Skills.GetSkillByName("tradingSkill");
						if (skillByName != null)
						{
							// Experience is at least 1, so a purchase priced 0 still grants 1
							// point.
							int value = Math.Max(buyPrice, 1);
							skillByName.AddExperience(value);
						}
						Audio.Manager.PlayInsidePlayerHead("fallDamage_lavaLand_short");
					}
					else
					{
						Audio.Manager.PlayInsidePlayerHead("ui_vending_purchase");
					}
				}
			}
			else
			{
				GameManager.ShowTooltip(xUi.playerUI.entityPlayer, Localization.Get("xuiTraderInventoryFull"));
				Audio.Manager.PlayInsidePlayerHead("ui_denied");
			}
		}
		base.ItemController.xui.Trader.TraderWindowGroup.RefreshTraderItems();
	}
}
