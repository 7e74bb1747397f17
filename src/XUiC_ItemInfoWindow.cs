/*
 * Shows the details of one selected item: its name, icon, description, quality, stats and parts,
 * and, while a trader is open, a price and a quantity counter. Each public SetItemInfo or
 * SetItemStack overload remembers the clicked slot in exactly one of five last-clicked fields and
 * clears the other four. It then calls the private SetItemStack, which resolves the item class,
 * builds stat strings, sets up the action list and counter, fills the part list and refreshes
 * bindings. GetBindingValue serves the UI fields from that cached state. Update re-applies the
 * remembered slot whenever the window is marked dirty. Init must run first, because it resolves
 * the child controllers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XUiC_ItemInfoWindow : XUiC_InfoWindow
{
	/// <summary>
	/// True only when both the trader context and its Trader object exist; it switches the window
	/// between the plain action list and the trading list with its counter.
	/// </summary>
	private bool IsTrading
	{
		get
		{
			return this.xui.Trader != null && this.xui.Trader.Trader != null;
		}
	}

	public override void Init()
	{
		base.Init();
		// Children are looked up by id in the window's layout; the private SetItemStack returns
		// early if the icon backer is not found.
		this.iconBorder = this.GetChildById("itemIconBacker");
		this.itemName = this.GetChildById("itemName");
		this.itemType = this.GetChildById("itemType");
		this.nameIcon = this.GetChildById("nameIcon");
		this.timeLeft = this.GetChildById("timeLeft");
		this.expMultiplier = this.GetChildById("expMultiplier");
		this.durability = this.GetChildById("durability");
		this.primaryItemStat = this.GetChildById("primaryItemStat");
		this.secondaryItemStat = this.GetChildById("secondaryItemStat");
		this.itemActions = (XUiC_ItemActionList)this.GetChildById("itemActions");
		this.itemActionsTrading = (XUiC_ItemActionList)this.GetChildById("itemActionsTrading");
		this.part_list = (XUiC_PartList)this.GetChildById("part_list");
		// The quantity counter is located by type rather than id; the trading branch of
		// SetItemStack and the price bindings read it.
		this.BuySellCounter = this.GetChildByType<XUiC_Counter>();
		if (this.BuySellCounter != null)
		{
			this.BuySellCounter.OnCountChanged += this.BuySellCounter_OnCountChanged;
			// Starts at one until SetItemStack resizes it to the item's bundle size.
			this.BuySellCounter.Count = 1;
		}
	}

	/// <summary>
	/// While trading, the price bindings use the counter's count, so a new quantity must
	/// re-evaluate them and refresh the trading actions that depend on it.
	/// </summary>
	private void BuySellCounter_OnCountChanged(XUiController _sender, OnCountChangedEventArgs _e)
	{
		this.RefreshBindings(false);
		this.itemActionsTrading.RefreshActionList();
	}

	/// <summary>
	/// Does nothing, so the remembered last-clicked slot survives a deselect.
	/// </summary>
	public override void Deselect()
	{
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// A hidden window keeps IsDirty set, so the refresh runs on the first frame it is visible
		// again.
		if (this.IsDirty)
		{
			if (this.ViewComponent.IsVisible)
			{
				if (this.researchWindow == null)
				{
					this.researchWindow = (XUiC_InfoWindow)this.xui.FindWindowGroupByName("windowResearch").GetChildById("resultWindow");
				}
				// The SetItemStack overloads leave at most one of these fields non-null, so the
				// order of the checks only matters if several were set elsewhere. Re-calling the
				// overload re-reads the slot's current stack, so changes made in the slot show up
				// here.
				if (this.lastStackClicked != null)
				{
					this.SetItemStack(this.lastStackClicked);
				}
				else if (this.lastStackClickedForEquipment != null)
				{
					this.SetItemStack(this.lastStackClickedForEquipment);
				}
				else if (this.lastStackClickedForCreativesMode != null)
				{
					this.SetItemStack(this.lastStackClickedForCreativesMode);
				}
				else if (this.lastStackClickedForParts != null)
				{
					this.SetItemStack(this.lastStackClickedForParts);
				}
				else if (this.lastStackClickedForTrader != null)
				{
					this.SetItemStack(this.lastStackClickedForTrader);
				}
				this.IsDirty = false;
			}
		}
	}

	/// <summary>
	/// Returns true for every field name handled below and false for any other name.
	/// </summary>
	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		string fieldName = binding.FieldName;
		if (fieldName != null)
		{
			switch (fieldName)
			{
			case "itemname":
				value = ((!(this.itemClass == null)) ? Localization.Get(this.itemClass.GetItemName(), string.Empty).ToUpper() : string.Empty);
				return true;
			// Filled only when the first action is ranged or a launcher with more than one
			// magazine type; SelectedAmmoTypeIndex picks the entry, e.g. index 1 of two names
			// gives the second ammo's localized name.
			case "ammoname":
				value = string.Empty;
				if (this.itemClass != null)
				{
					if (this.itemClass.Actions[0] is ItemActionRanged)
					{
						ItemActionRanged itemActionRanged = this.itemClass.Actions[0] as ItemActionRanged;
						if (itemActionRanged.MagazineItemNames.Length > 1)
						{
							ItemClass ammoClass = ItemClass.GetItemClass(itemActionRanged.MagazineItemNames[this.itemStack.itemValue.SelectedAmmoTypeIndex], false);
							value = Localization.Get(ammoClass.GetItemName(), string.Empty);
						}
					}
					else if (this.itemClass.Actions[0] is ItemActionLauncher)
					{
						ItemActionLauncher itemActionLauncher = this.itemClass.Actions[0] as ItemActionLauncher;
						if (itemActionLauncher.MagazineItemNames.Length > 1)
						{
							ItemClass launcherAmmoClass = ItemClass.GetItemClass(itemActionLauncher.MagazineItemNames[this.itemStack.itemValue.SelectedAmmoTypeIndex], false);
							value = Localization.Get(launcherAmmoClass.GetItemName(), string.Empty);
						}
					}
				}
				return true;
			case "icon":
				value = ((!(this.itemClass == null)) ? this.itemClass.GetIconName() : string.Empty);
				return true;
			// Despite its name, this shows the price in either direction. It stays empty for
			// items, or block items, that are not sellable to a trader.
			case "buyPrice":
				value = string.Empty;
				if (this.itemClass != null)
				{
					if (this.itemClass.IsBlock())
					{
						if (!Block.list[this.itemStack.itemValue.type].SellableToTrader)
						{
							return true;
						}
					}
					else if (!this.itemClass.SellableToTrader)
					{
						return true;
					}
					// Outside trading the whole stack is priced; while trading, only the counter's
					// quantity is priced.
					int num2 = this.itemStack.count;
					if (this.IsTrading)
					{
						num2 = this.BuySellCounter.Count;
					}
					if (this.IsBuying)
					{
						// A slot in a player-owned or rentable vending machine passes its slot
						// index to the price lookup; every other buy passes -1.
						int num3 = (!this.IsTraderItem) ? XUiM_Trader.GetBuyPrice(this.xui, this.itemStack.itemValue, num2, this.itemClass, -1) : XUiM_Trader.GetBuyPrice(this.xui, this.itemStack.itemValue, num2, this.itemClass, this.lastStackClickedForTrader.SlotIndex);
						value = num3.ToString();
					}
					else
					{
						int num4 = XUiM_Trader.GetSellPrice(this.xui, this.itemStack.itemValue, num2, this.itemClass);
						// A sell price of zero or less shows the localized "worthless" text
						// instead of a number.
						value = ((num4 <= 0) ? Localization.Get("xuiInventoryWorthless", string.Empty) : num4.ToString());
					}
				}
				return true;
			// Yields a "Buy" or "Sell" label, not a number, and only when the matching price is
			// positive. The buy check always passes slot index -1.
			case "sellPrice":
				value = string.Empty;
				if (this.itemClass != null)
				{
					if (this.itemClass.IsBlock())
					{
						if (!Block.list[this.itemStack.itemValue.type].SellableToTrader)
						{
							return true;
						}
					}
					else if (!this.itemClass.SellableToTrader)
					{
						return true;
					}
					int num5 = this.itemStack.count;
					if (this.IsTrading)
					{
						num5 = this.BuySellCounter.Count;
					}
					value = ((!this.IsBuying) ? ((XUiM_Trader.GetSellPrice(this.xui, this.itemStack.itemValue, num5, this.itemClass) > 0) ? Localization.Get("lblSell", string.Empty) : string.Empty) : ((XUiM_Trader.GetBuyPrice(this.xui, this.itemStack.itemValue, num5, this.itemClass, -1) > 0) ? Localization.Get("lblBuy", string.Empty) : string.Empty));
				}
				return true;
			// Only for vending-machine trader slots: the slot's markup is multiplied by 20, so
			// markup 2 gives 40 and markup -1 gives -20. Zero leaves the text empty.
			case "qualityTime":
				value = string.Empty;
				if (this.IsTraderItem)
				{
					int num6 = this.xui.Trader.Trader.GetMarkupByIndex(this.lastStackClickedForTrader.SlotIndex) * 20;
					if (num6 > 0)
					{
						value = string.Format(Localization.Get("xuiTraderItemCostIncreases", string.Empty), num6);
					}
					else if (num6 < 0)
					{
						value = string.Format(Localization.Get("xuiTraderItemCostDecreases", string.Empty), num6);
					}
				}
				return true;
			case "foregroundcolor":
			{
				// Color32 gives byte components, so the string reads like "255,255,255,255" for
				// the white default.
				Color32 color = Color.white;
				if (this.itemClass != null)
				{
					color = this.itemClass.CustomIconTint;
				}
				value = string.Format("{0},{1},{2},{3}", new object[]
				{
					color.r,
					color.g,
					color.b,
					color.a
				});
				return true;
			}
			case "description":
				value = string.Empty;
				if (this.itemClass != null)
				{
					// Block items take their description key from the block entry with the item
					// class's Id. A key missing from the localization dictionary leaves the text
					// empty.
					if (this.itemClass.IsBlock())
					{
						string text = Block.list[this.itemClass.Id].DescriptionKey;
						if (Localization.dictionary.ContainsKey(text))
						{
							value = Localization.Get(text, string.Empty);
						}
					}
					else
					{
						string descriptionKey = this.itemClass.DescriptionKey;
						if (Localization.dictionary.ContainsKey(descriptionKey))
						{
							value = Localization.Get(descriptionKey, string.Empty);
						}
					}
				}
				return true;
			case "type":
				// The result is a localization key, not display text. Only the first group is
				// used, compared in lower case. Both "ammo" and "boxes" map to the ammo key, and
				// unknown groups fall back to resources. No groups gives an empty value.
				value = string.Empty;
				if (this.itemClass != null && this.itemClass.Groups.Length > 0)
				{
					string text2 = this.itemClass.Groups[0];
					switch (text2.ToLower())
					{
					case "materials":
						value = "xuiItemTypeResources";
						break;
					case "weapons":
						value = "xuiItemTypeWeapons";
						break;
					case "unique":
						value = "xuiItemTypeQuestLoot";
						break;
					case "perks":
						value = "xuiItemTypeBooks";
						break;
					case "ammo":
						value = "xuiItemTypeAmmo";
						break;
					case "boxes":
						value = "xuiItemTypeAmmo";
						break;
					case "photo mode":
						value = "xuiItemTypePhotoMode";
						break;
					case "medical":
						value = "xuiItemTypeMedical";
						break;
					case "seeds":
						value = "xuiItemTypeFarming";
						break;
					case "clothing":
						value = "xuiItemTypeClothing";
						break;
					case "food":
						value = "xuiItemTypeFood";
						break;
					default:
						value = "xuiItemTypeResources";
						break;
					}
				}
				return true;
			case "isitemqualityvisible":
				// Produces "True" or "False"; an empty stack is never shown with quality.
				value = ((this.itemStack.IsEmpty() || !this.itemStack.itemValue.HasQuality) ? bool.FalseString : bool.TrueString);
				return true;
			case "qualityColor":
			{
				Color32 qualityColor2 = Color.white;
				if (!this.itemStack.IsEmpty())
				{
					qualityColor2 = QualityInfo.GetQualityColor(this.itemStack.itemValue.Quality);
				}
				value = string.Format("{0},{1},{2},{3}", new object[]
				{
					qualityColor2.r,
					qualityColor2.g,
					qualityColor2.b,
					qualityColor2.a
				});
				return true;
			}
			case "use_time":
				// Remaining-use fraction: MaxUseTimes 100 with UseTimes 25 gives (100 - 25) / 100
				// = 0.75, written in invariant culture.
				value = ((!this.itemStack.IsEmpty()) ? (((float)this.itemStack.itemValue.MaxUseTimes - (float)this.itemStack.itemValue.UseTimes) / (float)this.itemStack.itemValue.MaxUseTimes).ToCultureInvariantString() : string.Empty);
				return true;
			case "isnotdowngradeable":
				// "true" only for a non-empty item that has neither quality nor parts.
				value = "false";
				if (!this.itemStack.IsEmpty())
				{
					if (!this.itemStack.itemValue.HasQuality && !this.itemClass.HasParts)
					{
						value = "true";
					}
				}
				return true;
			case "levelQuality":
				value = string.Empty;
				if (!this.itemStack.IsEmpty())
				{
					// Items with quality or parts show the quality, with anything below 1 shown as
					// "0". Other items show the stack count, e.g. 5 shows "5".
					if (this.itemStack.itemValue.HasQuality || this.itemClass.HasParts)
					{
						value = ((this.itemStack.itemValue.Quality <= 0) ? "0" : this.itemStack.itemValue.Quality.ToString());
					}
					else
					{
						value = this.itemStack.count.ToString();
					}
				}
				return true;
			// Both score strings are precomputed in the private SetItemStack.
			case "score_primary":
				value = this.score_primary;
				return true;
			case "score_secondary":
				value = this.score_secondary;
				return true;
			case "isselling":
				// bool.ToString gives "True"/"False"; "isbuying" simply mirrors the trading state.
				value = (!this.IsTrading).ToString();
				return true;
			case "isbuying":
				value = this.IsTrading.ToString();
				return true;
			}
		}
		return false;
	}

	public void SetItemStack(XUiC_ItemStack stack)
	{
		// A null or empty slot makes the research result window visible and returns. The
		// last-clicked fields and the shown item stay as they were.
		if (stack == null || stack.ItemStack.IsEmpty())
		{
			if (this.researchWindow == null)
			{
				this.researchWindow = (XUiC_InfoWindow)this.xui.FindWindowGroupByName("windowResearch").GetChildById("resultWindow");
			}
			this.researchWindow.ViewComponent.IsVisible = true;
			return;
		}
		// Remembers this inventory slot as the only last-clicked slot, so Update re-applies it
		// later.
		this.lastStackClickedForEquipment = null;
		this.lastStackClicked = stack;
		this.lastStackClickedForCreativesMode = null;
		this.lastStackClickedForParts = null;
		this.lastStackClickedForTrader = null;
		this.SetItemStack(stack.ItemStack, stack, XUiC_ItemActionList.ItemActionListTypes.Item);
	}

	/// <summary>
	/// Same pattern as the inventory overload, for equipment slots and with the Equipment action
	/// list.
	/// </summary>
	public void SetItemStack(XUiC_EquipmentStack stack)
	{
		if (stack == null || stack.ItemStack.IsEmpty())
		{
			if (this.researchWindow == null)
			{
				this.researchWindow = (XUiC_InfoWindow)this.xui.FindWindowGroupByName("windowResearch").GetChildById("resultWindow");
			}
			this.researchWindow.ViewComponent.IsVisible = true;
			return;
		}
		this.lastStackClicked = null;
		this.lastStackClickedForEquipment = stack;
		this.lastStackClickedForCreativesMode = null;
		this.lastStackClickedForParts = null;
		this.lastStackClickedForTrader = null;
		this.SetItemStack(stack.ItemStack, stack, XUiC_ItemActionList.ItemActionListTypes.Equipment);
	}

	/// <summary>
	/// Same pattern, for creative-mode slots and with the Creative action list.
	/// </summary>
	public void SetItemStack(XUiC_CreativeStack stack)
	{
		if (stack == null || stack.ItemStack.IsEmpty())
		{
			if (this.researchWindow == null)
			{
				this.researchWindow = (XUiC_InfoWindow)this.xui.FindWindowGroupByName("windowResearch").GetChildById("resultWindow");
			}
			this.researchWindow.ViewComponent.IsVisible = true;
			return;
		}
		this.lastStackClicked = null;
		this.lastStackClickedForEquipment = null;
		this.lastStackClickedForCreativesMode = stack;
		this.lastStackClickedForParts = null;
		this.lastStackClickedForTrader = null;
		this.SetItemStack(stack.ItemStack, stack, XUiC_ItemActionList.ItemActionListTypes.Creative);
	}

	/// <summary>
	/// Same pattern, for part slots and with the Part action list.
	/// </summary>
	public void SetItemStack(XUiC_BasePartStack stack)
	{
		if (stack == null || stack.ItemStack.IsEmpty())
		{
			if (this.researchWindow == null)
			{
				this.researchWindow = (XUiC_InfoWindow)this.xui.FindWindowGroupByName("windowResearch").GetChildById("resultWindow");
			}
			this.researchWindow.ViewComponent.IsVisible = true;
			return;
		}
		this.lastStackClicked = null;
		this.lastStackClickedForEquipment = null;
		this.lastStackClickedForCreativesMode = null;
		this.lastStackClickedForParts = stack;
		this.lastStackClickedForTrader = null;
		this.SetItemStack(stack.ItemStack, stack, XUiC_ItemActionList.ItemActionListTypes.Part);
	}

	/// <summary>
	/// Trader entries expose their stack as Item, which may itself be null; that case is handled
	/// like an empty slot.
	/// </summary>
	public void SetItemStack(XUiC_TraderItemEntry stack)
	{
		if (stack == null || stack.Item == null || stack.Item.IsEmpty())
		{
			if (this.researchWindow == null)
			{
				this.researchWindow = (XUiC_InfoWindow)this.xui.FindWindowGroupByName("windowResearch").GetChildById("resultWindow");
			}
			this.researchWindow.ViewComponent.IsVisible = true;
			return;
		}
		this.lastStackClicked = null;
		this.lastStackClickedForEquipment = null;
		this.lastStackClickedForCreativesMode = null;
		this.lastStackClickedForParts = null;
		// Remembering the trader entry also matters for pricing: IsTraderItem and the slot-index
		// price lookups read it.
		this.lastStackClickedForTrader = stack;
		this.SetItemStack(stack.Item, stack, XUiC_ItemActionList.ItemActionListTypes.Trader);
	}

	private void SetItemStack(ItemStack _stack, XUiController _sender, XUiC_ItemActionList.ItemActionListTypes _actionListTye)
	{
		// The stack is stored before the null and icon checks, so bindings see it even when the
		// method returns early.
		this.itemStack = _stack;
		bool flag = this.itemStack != null && !this.itemStack.IsEmpty();
		if (_stack == null)
		{
			if (this.researchWindow == null)
			{
				this.researchWindow = (XUiC_InfoWindow)this.xui.FindWindowGroupByName("windowResearch").GetChildById("resultWindow");
			}
			this.researchWindow.ViewComponent.IsVisible = true;
			return;
		}
		if (this.iconBorder == null)
		{
			return;
		}
		XUiV_Sprite xuiV_Sprite = this.iconBorder.ViewComponent as XUiV_Sprite;
		XUiV_Label xuiV_Label = this.itemName.ViewComponent as XUiV_Label;
		XUiV_Sprite xuiV_Sprite2 = this.nameIcon.ViewComponent as XUiV_Sprite;
		XUiV_Label xuiV_Label2 = this.itemType.ViewComponent as XUiV_Label;
		XUiV_Label xuiV_Label3 = this.timeLeft.ViewComponent as XUiV_Label;
		XUiV_Label xuiV_Label4 = this.expMultiplier.ViewComponent as XUiV_Label;
		this.itemClass = null;
		// Bundle size used as the counter step; it stays 1 when the stack is empty.
		int num = 1;
		if (flag)
		{
			this.itemClass = ItemClass.GetForId(this.itemStack.itemValue.type);
			// Block items take their bundle size from the block entry, other items from the item
			// class.
			num = ((!this.itemClass.IsBlock()) ? this.itemClass.EconomicBundleSize : Block.list[this.itemStack.itemValue.type].EconomicBundleSize);
		}
		if (flag)
		{
			// Only the first two stat strings are shown. Their "$colorStatNames" placeholder is
			// replaced with the hex form of colorStatNames.
			List<string> itemStats = XUiM_ItemStack.GetItemStats(this.itemStack, this.xui);
			string text = Utils.ColorToHex(this.colorStatNames);
			if (itemStats.Count == 0)
			{
				this.score_primary = (this.score_secondary = string.Empty);
			}
			else if (itemStats.Count == 1)
			{
				this.score_primary = itemStats[0].Replace("$colorStatNames", text);
				this.score_secondary = string.Empty;
			}
			else
			{
				this.score_primary = itemStats[0].Replace("$colorStatNames", text);
				this.score_secondary = itemStats[1].Replace("$colorStatNames", text);
			}
		}
		else
		{
			this.score_primary = (this.score_secondary = string.Empty);
		}
		if (this.IsTrading)
		{
			// Selections from the trader's own list are purchases; every other selection made
			// while trading is a sale.
			this.IsBuying = (_actionListTye == XUiC_ItemActionList.ItemActionListTypes.Trader);
			// Only vending machines that are player-owned or rentable count, and only when the
			// selection came from the trader list.
			this.IsTraderItem = this.lastStackClickedForTrader != null && this.xui.Trader.TraderTileEntity is TileEntityVendingMachine && (this.xui.Trader.Trader.TraderInfo.PlayerOwned || this.xui.Trader.Trader.TraderInfo.Rentable);
			this.itemActionsTrading.SetCraftingActionList(_actionListTye, _sender);
			// The counter moves in whole bundles. With bundle size 5 and 12 items, Count is 5,
			// MaxCount is 12 / 5 * 5 = 10 and Step is 5. With 3 items, both Count and MaxCount are
			// 0.
			this.BuySellCounter.Count = ((this.itemStack.count < num) ? 0 : num);
			this.BuySellCounter.MaxCount = ((this.itemStack.count < num) ? 0 : (this.itemStack.count / num * num));
			this.BuySellCounter.Step = num;
			// Once MaxCount and Step are in place, one bundle is applied again if Count reads 0
			// although the stack holds at least one bundle.
			if (this.BuySellCounter.Count == 0 && this.itemStack.count >= num)
			{
				this.BuySellCounter.Count = num;
			}
		}
		else
		{
			// Outside trading the ordinary action list is used and both trade flags are cleared.
			this.itemActions.SetCraftingActionList(_actionListTye, _sender);
			this.IsBuying = (this.IsTraderItem = false);
		}
		// The part list is shown only for items whose value carries a Parts array. It shows the
		// first attachment, or ItemValue.None when there is none.
		if (flag && this.itemStack.itemValue.Parts != null)
		{
			this.part_list.SetMainItem(this.itemStack);
			this.part_list.SetSlots(this.itemStack.itemValue.Parts);
			this.part_list.SetAttachmentSlot((this.itemStack.itemValue.Attachments.Length > 0) ? this.itemStack.itemValue.Attachments[0] : ItemValue.None);
			if (this.itemClass.Actions[0] is ItemActionTextureBlock)
			{
				ItemActionTextureBlock itemActionTextureBlock = this.itemClass.Actions[0] as ItemActionTextureBlock;
				// The texture tool's ammo slot counts only what the player's inventory holds.
				ItemValue item = ItemClass.GetItem(itemActionTextureBlock.MagazineItemNames[this.itemStack.itemValue.SelectedAmmoTypeIndex], false);
				this.part_list.SetAmmoSlot(item, this.xui.PlayerInventory.GetItemCount(item));
			}
			else if (this.itemClass.Actions[0] is ItemActionRanged)
			{
				ItemActionRanged itemActionRanged = this.itemClass.Actions[0] as ItemActionRanged;
				ItemValue item2 = ItemClass.GetItem(itemActionRanged.MagazineItemNames[this.itemStack.itemValue.SelectedAmmoTypeIndex], false);
				// Ranged weapons and launchers add the stack's Meta value to the inventory count
				// of the selected ammo.
				this.part_list.SetAmmoSlot(item2, this.xui.PlayerInventory.GetItemCount(item2) + this.itemStack.itemValue.Meta);
			}
			else if (this.itemClass.Actions[0] is ItemActionLauncher)
			{
				ItemActionLauncher itemActionLauncher = this.itemClass.Actions[0] as ItemActionLauncher;
				ItemValue item3 = ItemClass.GetItem(itemActionLauncher.MagazineItemNames[this.itemStack.itemValue.SelectedAmmoTypeIndex], false);
				this.part_list.SetAmmoSlot(item3, this.xui.PlayerInventory.GetItemCount(item3) + this.itemStack.itemValue.Meta);
			}
			else
			{
				this.part_list.SetAmmoSlot(ItemValue.None, 0);
			}
			this.part_list.ViewComponent.IsVisible = true;
		}
		else
		{
			this.part_list.ViewComponent.IsVisible = false;
		}
		// Pulls every bound field through GetBindingValue using the state set above.
		this.RefreshBindings(false);
	}

	public void SetItemInfo(XUiC_ItemStack stack)
	{
		// The window is made visible for any non-null slot, even an empty one, before SetItemStack
		// handles the empty case.
		if (stack != null)
		{
			this.ViewComponent.IsVisible = true;
		}
		this.SetItemStack(stack);
	}

	public void SetItemInfo(XUiC_EquipmentStack stack)
	{
		if (stack != null)
		{
			this.ViewComponent.IsVisible = true;
		}
		this.SetItemStack(stack);
	}

	public void SetItemInfo(XUiC_CreativeStack stack)
	{
		if (stack != null)
		{
			this.ViewComponent.IsVisible = true;
		}
		this.SetItemStack(stack);
	}

	public void SetItemInfo(XUiC_BasePartStack stack)
	{
		if (stack != null)
		{
			this.ViewComponent.IsVisible = true;
		}
		this.SetItemStack(stack);
	}

	public void SetItemInfo(XUiC_TraderItemEntry stack)
	{
		if (stack != null)
		{
			this.ViewComponent.IsVisible = true;
		}
		this.SetItemStack(stack);
	}

	/// <summary>
	/// Null while nothing is shown; the bindings check it before use.
	/// </summary>
	private ItemClass itemClass;

	/// <summary>
	/// Starts as a cloned empty stack, so the quality and level bindings can run before any
	/// selection.
	/// </summary>
	private ItemStack itemStack = ItemStack.Empty.Clone();

	/// <summary>
	/// Five last-clicked fields, one per slot kind; the SetItemStack overloads keep at most one of
	/// them non-null.
	/// </summary>
	private XUiC_ItemStack lastStackClicked;

	private XUiC_EquipmentStack lastStackClickedForEquipment;

	private XUiC_CreativeStack lastStackClickedForCreativesMode;

	private XUiC_BasePartStack lastStackClickedForParts;

	private XUiC_TraderItemEntry lastStackClickedForTrader;

	private XUiController iconBorder;

	private XUiController itemName;

	private XUiController itemType;

	private XUiController nameIcon;

	private XUiController primaryItemStat;

	private XUiController secondaryItemStat;

	private XUiController timeLeft;

	private XUiController expMultiplier;

	private XUiController durability;

	private XUiController levelQuality;

	private XUiC_IngredientList IngredientList;

	private XUiC_ItemActionList itemActions;

	private XUiC_ItemActionList itemActionsTrading;

	private XUiC_PartList part_list;

	/// <summary>
	/// Quantity counter used only while trading; Init starts it at one.
	/// </summary>
	public XUiC_Counter BuySellCounter;

	/// <summary>
	/// Colour substituted into the stat strings for the "$colorStatNames" placeholder.
	/// </summary>
	private Color32 colorStatNames = new Color32(222, 206, 163, 255);

	/// <summary>
	/// Precomputed stat lines read by the score_primary and score_secondary bindings.
	/// </summary>
	private string score_primary = string.Empty;

	private string score_secondary = string.Empty;

	/// <summary>
	/// Looked up by window group and id the first time it is needed, then reused.
	/// </summary>
	private XUiC_InfoWindow researchWindow;

	/// <summary>
	/// Chooses the buy or sell price and label; it is reset to false outside trading.
	/// </summary>
	private bool IsBuying;

	/// <summary>
	/// True only for vending-machine trader slots that are player-owned or rentable; it enables
	/// slot-based pricing and the markup text.
	/// </summary>
	private bool IsTraderItem;
}
