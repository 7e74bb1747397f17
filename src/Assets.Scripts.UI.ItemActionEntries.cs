/*
 * Builds the context-menu action entries for item stacks, vending machines and skill windows. In
 * each entry, RefreshEnabled decides whether the action is allowed and, for several types, records
 * why not. OnDisabledActivate turns that recorded reason into a tooltip, and OnActivated performs
 * the action. The use entry borrows toolbelt slot 8: it puts a copy of the item there, holds and
 * executes it, starts a 2.6 second timed action, then restores the previous focus. Two chained
 * coroutines then empty the slot and clear the shared xui.isUsingItemActionEntryUse flag. While
 * either the flag is set or slot 8 is occupied, every use entry reports busy.
 */
using System;
using System.Collections;
using UnityEngine;

public class ItemActionEntryUse : BaseItemActionEntry
{
	/// <summary>
	/// The base gets an empty name and icon, which the switch fills per type. Heal and Quest keep
	/// the sound passed to the base, while the other types clear it. RefreshEnabled runs before the
	/// name is uppercased, so the entry starts with a current enabled state.
	/// </summary>
	public ItemActionEntryUse(XUiController controller, ItemActionEntryUse.ConsumeType consumeType) : base(controller, string.Empty, string.Empty, BaseItemActionEntry.GamepadShortCut.DPadLeft, "itemActionEat", "ui_denied")
	{
		this.consumeType = consumeType;
		switch (consumeType)
		{
		case ItemActionEntryUse.ConsumeType.Drink:
			this.ActionName = Localization.Get("xuiDrink", string.Empty);
			this.IconName = "ui_game_symbol_drink";
			this.SoundName = string.Empty;
			break;
		case ItemActionEntryUse.ConsumeType.Eat:
			this.ActionName = Localization.Get("xuiEat", string.Empty);
			this.IconName = "ui_game_symbol_fork_knife";
			this.SoundName = string.Empty;
			break;
		case ItemActionEntryUse.ConsumeType.Heal:
			this.ActionName = Localization.Get("xuiUse", string.Empty);
			this.IconName = "ui_game_symbol_medical";
			break;
		case ItemActionEntryUse.ConsumeType.Read:
			this.ActionName = Localization.Get("xuiRead", string.Empty);
			this.IconName = "ui_game_symbol_skillbook";
			this.SoundName = string.Empty;
			break;
		case ItemActionEntryUse.ConsumeType.Quest:
			this.ActionName = Localization.Get("xuiRead", string.Empty);
			this.IconName = "ui_game_symbol_quest";
			break;
		}
		this.RefreshEnabled();
		this.ActionName = this.ActionName.ToUpper();
	}

	public override void OnDisabledActivate()
	{
		// The busy check comes before the per-type reasons, because an occupied slot 8 or a use in
		// progress disables every type regardless of its own rule.
		EntityPlayerLocal entityPlayer = base.ItemController.xui.playerUI.entityPlayer;
		Inventory toolbelt = base.ItemController.xui.PlayerInventory.Toolbelt;
		if (!toolbelt.GetItem(8).IsEmpty() || base.ItemController.xui.isUsingItemActionEntryUse)
		{
			GameManager.ShowTooltip(entityPlayer, Localization.Get("xuiConsumeBusy", string.Empty));
		}
		else
		{
			switch (this.consumeType)
			{
			case ItemActionEntryUse.ConsumeType.Drink:
				// Water below 100% means the entry was disabled for another reason, so the busy
				// text is shown instead of the full-water text.
				if (XUiM_Player.GetWaterPercent(entityPlayer) >= 1f)
				{
					GameManager.ShowTooltip(entityPlayer, Localization.Get("ttIgnoreFullWaterLevel", string.Empty));
				}
				else
				{
					GameManager.ShowTooltip(entityPlayer, Localization.Get("xuiConsumeBusy", string.Empty));
				}
				return;
			case ItemActionEntryUse.ConsumeType.Eat:
				if (XUiM_Player.GetFoodPercent(entityPlayer) >= 1f)
				{
					GameManager.ShowTooltip(entityPlayer, Localization.Get("ttIgnoreFullFoodLevel", string.Empty));
				}
				else
				{
					GameManager.ShowTooltip(entityPlayer, Localization.Get("xuiConsumeBusy", string.Empty));
				}
				return;
			case ItemActionEntryUse.ConsumeType.Heal:
				GameManager.ShowTooltip(entityPlayer, Localization.Get("xuiConsumeFullHealth", string.Empty));
				return;
			case ItemActionEntryUse.ConsumeType.Read:
				// readStatus comes from the last RefreshEnabled. None matches no case and shows
				// nothing.
				switch (this.readStatus)
				{
				case ItemActionEntryUse.ReadStatus.NotDirectSkill:
					GameManager.ShowTooltip(entityPlayer, Localization.Get("ttBookNotADirectSkill", string.Empty));
					break;
				case ItemActionEntryUse.ReadStatus.RequirementsNotMet:
					GameManager.ShowTooltip(entityPlayer, Localization.Get("ttInsufficientSkillLevel", string.Empty));
					break;
				case ItemActionEntryUse.ReadStatus.AtMaxLevel:
					GameManager.ShowTooltip(entityPlayer, Localization.Get("ttAlreadyAtMaxSkillLevel", string.Empty));
					break;
				}
				return;
			case ItemActionEntryUse.ConsumeType.Quest:
				GameManager.ShowTooltip(entityPlayer, Localization.Get("xuiQuestAlreadyCompleted", string.Empty));
				return;
			default:
				return;
			}
		}
	}

	public override void RefreshEnabled()
	{
		// Resetting first keeps a reason from an earlier refresh from leaking into a type that
		// never sets it.
		this.readStatus = ItemActionEntryUse.ReadStatus.None;
		EntityPlayer entityPlayer = base.ItemController.xui.playerUI.entityPlayer;
		switch (this.consumeType)
		{
		case ItemActionEntryUse.ConsumeType.Drink:
			this.Enabled = (XUiM_Player.GetWaterPercent(entityPlayer) < 1f);
			break;
		case ItemActionEntryUse.ConsumeType.Eat:
			this.Enabled = (XUiM_Player.GetFoodPercent(entityPlayer) < 1f);
			break;
		case ItemActionEntryUse.ConsumeType.Heal:
			this.Enabled = true;
			break;
		case ItemActionEntryUse.ConsumeType.Read:
		{
			// A book is usable when it has an ItemActionLearnRecipe with a recipe still locked, or
			// with a skill whose requirements are met and that has room for one more level. An
			// empty or null stack disables the entry.
			ItemStack itemStack = ((XUiC_ItemStack)this.ItemController).ItemStack;
			if (itemStack != null && !itemStack.IsEmpty())
			{
				ItemClass forId = ItemClass.GetForId(itemStack.itemValue.type);
				bool flag = false;
				for (int i = 0; i < forId.Actions.Length; i++)
				{
					ItemActionLearnRecipe itemActionLearnRecipe = forId.Actions[i] as ItemActionLearnRecipe;
					if (itemActionLearnRecipe != null)
					{
						for (int j = 0; j < itemActionLearnRecipe.RecipesToLearn.Length; j++)
						{
							// Each already-unlocked recipe leaves NotDirectSkill. The first locked
							// recipe resets the status to None and marks the book usable.
							this.readStatus = ItemActionEntryUse.ReadStatus.NotDirectSkill;
							if (!XUiM_Recipes.GetRecipeIsUnlocked(base.ItemController.xui, itemActionLearnRecipe.RecipesToLearn[j]))
							{
								this.readStatus = ItemActionEntryUse.ReadStatus.None;
								flag = true;
								break;
							}
						}
						for (int k = 0; k < itemActionLearnRecipe.SkillsToGain.Length; k++)
						{
							// Skills not found by name are skipped. A met skill gets IsLocked
							// cleared here as a side effect of refreshing. Example: Level 3 with
							// MaxLevel 3 leaves AtMaxLevel, while Level 2 passes 2+1<=3 and
							// enables. The first unmet skill stops the scan with
							// RequirementsNotMet.
							Skill skillByName = base.ItemController.xui.playerUI.entityPlayer.Skills.GetSkillByName(itemActionLearnRecipe.SkillsToGain[k]);
							if (skillByName != null)
							{
								if (skillByName.RequirementsMet())
								{
									if (skillByName.IsLocked)
									{
										skillByName.IsLocked = false;
									}
									this.readStatus = ItemActionEntryUse.ReadStatus.AtMaxLevel;
									if (skillByName.Level + 1 <= skillByName.MaxLevel)
									{
										this.readStatus = ItemActionEntryUse.ReadStatus.None;
										flag = true;
										break;
									}
								}
								else
								{
									this.readStatus = ItemActionEntryUse.ReadStatus.RequirementsNotMet;
									break;
								}
							}
						}
						// Stopping at the first usable action keeps later actions from overwriting
						// readStatus.
						if (flag)
						{
							break;
						}
					}
				}
				this.Enabled = flag;
			}
			else
			{
				this.Enabled = false;
			}
			break;
		}
		case ItemActionEntryUse.ConsumeType.Quest:
		{
			ItemStack itemStack2 = ((XUiC_ItemStack)this.ItemController).ItemStack;
			if (itemStack2 != null)
			{
				if (!itemStack2.IsEmpty())
				{
					ItemClass forId2 = ItemClass.GetForId(itemStack2.itemValue.type);
					for (int l = 0; l < forId2.Actions.Length; l++)
					{
						ItemActionQuest itemActionQuest = forId2.Actions[l] as ItemActionQuest;
						if (itemActionQuest != null)
						{
							Quest quest = base.ItemController.xui.playerUI.entityPlayer.QuestJournal.FindQuest(itemActionQuest.QuestGiven);
							// Enabled when the quest is absent from the journal, or it is
							// repeatable and not active. Example: a finished repeatable quest with
							// Active false is enabled.
							this.Enabled = (quest == null || (QuestClass.CreateQuest(itemActionQuest.QuestGiven).Repeatable && !quest.Active));
							break;
						}
					}
				}
			}
			break;
		}
		}
		// Final gate for every type: the entry stays enabled only while slot 8 is empty.
		Inventory toolbelt = base.ItemController.xui.PlayerInventory.Toolbelt;
		this.Enabled = (this.Enabled && toolbelt.GetItem(8).IsEmpty());
	}

	public override void OnActivated()
	{
		// The flag lives on xui, so it is shared by all use entries. A second activation is
		// ignored until unlockUseLater clears it.
		if (base.ItemController.xui.isUsingItemActionEntryUse)
		{
			return;
		}
		base.ItemController.xui.isUsingItemActionEntryUse = true;
		XUiC_ItemStack itemController = (XUiC_ItemStack)this.ItemController;
		// Working on a clone lets the decremented copy be assigned back as a new stack, and gives
		// slot 8 its itemValue.
		ItemStack itemStack = itemController.ItemStack.Clone();
		Inventory toolbelt = base.ItemController.xui.PlayerInventory.Toolbelt;
		if (this.consumeType == ItemActionEntryUse.ConsumeType.Quest)
		{
			XUiC_QuestOfferWindow childByType = base.ItemController.xui.FindWindowGroupByName("questOfferWindowGroup").GetChildByType<XUiC_QuestOfferWindow>();
			childByType.ItemStackController = itemController;
			itemController.QuestLock = true;
		}
		else
		{
			// Quests lock the slot with QuestLock and give the stack to the offer window; other
			// types use HiddenLock, which clearUseSlotLater clears.
			itemController.HiddenLock = true;
		}
		// Saved so OnTimerCompleted can return focus and holding to this index.
		this.previousFocusedItemIdx = toolbelt.GetFocusedItemIdx();
		// Slot 8 receives a fresh stack of count 2 with a cloned itemValue, and is held, focused
		// and updated before Execute is called.
		toolbelt.SetItem(8, new ItemStack(itemStack.itemValue.Clone(), 2));
		toolbelt.SetHoldingItemIdxNoHolsterTime(8);
		toolbelt.SetFocusedItemIdx(8);
		toolbelt.OnUpdate();
		toolbelt.Execute(1, true, null);
		if (this.consumeType != ItemActionEntryUse.ConsumeType.Quest)
		{
			bool flag = true;
			ItemClass forId = ItemClass.GetForId(itemStack.itemValue.type);
			// One item is removed unless the item's second action is an ItemActionEat with Consume
			// false. Example: count 3 becomes 2; count 1 becomes an empty stack. Either way, the
			// window's children are marked dirty.
			if (forId.Actions.Length > 1 && forId.Actions[1] != null && forId.Actions[1] is ItemActionEat && !((ItemActionEat)forId.Actions[1]).Consume)
			{
				flag = false;
			}
			if (flag)
			{
				if (itemStack.count > 1)
				{
					itemStack.count--;
					itemController.ItemStack = itemStack;
					itemController.WindowGroup.Controller.SetAllChildrenDirty();
				}
				else
				{
					itemController.ItemStack = ItemStack.Empty.Clone();
					itemController.WindowGroup.Controller.SetAllChildrenDirty();
				}
			}
		}
		// Starts the 2.6 second timed action; OnTimerCompleted then undoes the slot setup.
		base.ParentItem.StartTimedAction(2.6f);
		base.ParentActionList.RefreshActionList();
	}

	public override void OnTimerCompleted()
	{
		Inventory toolbelt = base.ItemController.xui.PlayerInventory.Toolbelt;
		// Restores the focus and holding index saved in OnActivated.
		toolbelt.SetFocusedItemIdx(this.previousFocusedItemIdx);
		toolbelt.SetHoldingItemIdx(this.previousFocusedItemIdx);
		toolbelt.OnUpdate();
		GameManager.Instance.StartCoroutine(this.clearUseSlotLater(toolbelt));
	}

	protected IEnumerator clearUseSlotLater(Inventory inventory)
	{
		// After 0.25 seconds, slot 8 is emptied and HiddenLock is lifted. Quest stacks, locked
		// with QuestLock instead, are not released here.
		yield return new WaitForSeconds(0.25f);
		inventory.SetItem(8, ItemStack.Empty.Clone());
		inventory.OnUpdate();
		((XUiC_ItemStack)this.ItemController).HiddenLock = false;
		GameManager.Instance.StartCoroutine(this.unlockUseLater());
	}

	protected IEnumerator unlockUseLater()
	{
		// After one more second, the action list is refreshed and the flag cleared. From
		// activation this is about 2.6+0.25+1 = 3.85 seconds before another use is accepted.
		yield return new WaitForSeconds(1f);
		this.ParentActionList.RefreshActionList();
		this.ItemController.xui.isUsingItemActionEntryUse = false;
	}

	/// <summary>
	/// Toolbelt index that was focused before the use took over slot 8.
	/// </summary>
	private int previousFocusedItemIdx;

	private ItemActionEntryUse.ConsumeType consumeType;

	/// <summary>
	/// Written by RefreshEnabled for Read items and read only by OnDisabledActivate.
	/// </summary>
	private ItemActionEntryUse.ReadStatus readStatus;

	/// <summary>
	/// Selects the label, icon, sound and enabling rule for a use entry.
	/// </summary>
	public enum ConsumeType
	{
		None,
		Eat,
		Drink,
		Heal,
		Read,
		Quest
	}

	private enum ReadStatus
	{
		None,
		NotDirectSkill,
		RequirementsNotMet,
		AtMaxLevel
	}
}

public class ItemActionEntryWear : BaseItemActionEntry
{
	public ItemActionEntryWear(XUiController controller) : base(controller, "knifeactionEquip", "ui_game_symbol_wear_apparel", BaseItemActionEntry.GamepadShortCut.DPadUp, "itemActionEat", "ui_denied")
	{
	}

	public override void OnActivated()
	{
		XUi xui = base.ItemController.xui;
		XUiM_PlayerEquipment playerEquipment = xui.PlayerEquipment;
		// EquipItem gets a clone of the slot's stack, and whatever it returns becomes the slot's
		// new contents.
		ItemStack itemStack = ((XUiC_ItemStack)this.ItemController).ItemStack.Clone();
		((XUiC_ItemStack)this.ItemController).ItemStack = playerEquipment.EquipItem(itemStack);
	}
}

public class ServiceActionEntryRent : BaseItemActionEntry
{
	public ServiceActionEntryRent(XUiController controller, TileEntityVendingMachine _vending) : base(controller, "rentOption", "ui_game_symbol_rent", BaseItemActionEntry.GamepadShortCut.None, "itemActionEat", "ui_denied")
	{
		this.vendingMachine = _vending;
	}

	public override void RefreshEnabled()
	{
		// Only the Allowed result enables renting. OnDisabledActivate calls CanRent again to pick
		// the matching tooltip, and other results show nothing.
		this.Enabled = (this.vendingMachine.CanRent() == TileEntityVendingMachine.RentResult.Allowed);
	}

	public override void OnDisabledActivate()
	{
		EntityPlayerLocal entityPlayer = base.ItemController.xui.playerUI.entityPlayer;
		switch (this.vendingMachine.CanRent())
		{
		case TileEntityVendingMachine.RentResult.AlreadyRented:
			GameManager.ShowTooltip(entityPlayer, Localization.Get("ttVendingAlreadyRented", string.Empty));
			break;
		case TileEntityVendingMachine.RentResult.NotEnoughMoney:
			// The owner of the machine sees the rent text, and anyone else sees the lease text.
			if (this.vendingMachine.GetOwner() == GamePrefs.GetString(EnumGamePrefs.PlayerId))
			{
				GameManager.ShowTooltip(entityPlayer, Localization.Get("ttYouCantAffordToRent", string.Empty));
			}
			else
			{
				GameManager.ShowTooltip(entityPlayer, Localization.Get("ttYouCantAffordToLease", string.Empty));
			}
			break;
		case TileEntityVendingMachine.RentResult.AlreadyRentingVM:
			GameManager.ShowTooltip(entityPlayer, Localization.Get("ttAlreadyHaveVMRent", string.Empty));
			break;
		}
	}

	public override void OnActivated()
	{
		// The trader window refreshes only after a successful rent, but the enabled state is
		// re-evaluated either way.
		if (this.vendingMachine.Rent())
		{
			((XUiC_TraderWindow)base.ItemController).Refresh();
		}
		this.RefreshEnabled();
	}

	private TileEntityVendingMachine vendingMachine;
}

public class SkillActionEntryPurchase : BaseItemActionEntry
{
	public SkillActionEntryPurchase(XUiController controller) : base(controller, "rpgPurchaseSkill", "ui_game_symbol_perk_buy", BaseItemActionEntry.GamepadShortCut.DPadUp, "rpgActionButton", "ui_denied")
	{
		// Tooltip texts are localized once here and reused by OnDisabledActivate.
		this.notEnoughPointsText = Localization.Get("purchaseEnoughIntellect", string.Empty);
		this.maxLevelText = Localization.Get("ttAlreadyAtMaxSkillLevel", string.Empty);
		this.requirementsNotMetText = Localization.Get("ttInsufficientSkillLevel", string.Empty);
		this.freeText = Localization.Get("purchaseFree", string.Empty);
		this.alreadyOwnedText = Localization.Get("purchaseVisitSkillBook", string.Empty);
		XUiC_SkillInfoWindow xuiC_SkillInfoWindow = (XUiC_SkillInfoWindow)this.ItemController;
		// The label shows already-have when the selected level does not exceed the current level.
		if (xuiC_SkillInfoWindow.SelectedLevel <= xuiC_SkillInfoWindow.CurrentSkill.Level)
		{
			this.ActionName = Localization.Get("lblActionAlreadyHave", string.Empty);
		}
		else
		{
			this.ActionName = Localization.Get("rpgPurchaseSkill", string.Empty);
		}
	}

	public override void RefreshEnabled()
	{
		// The checks run in order and the first match wins, so only the final branch enables the
		// entry. Example: selected 3 with current level 3 gives AlreadyOwned even when points are
		// short.
		XUiC_SkillInfoWindow xuiC_SkillInfoWindow = (XUiC_SkillInfoWindow)this.ItemController;
		if (xuiC_SkillInfoWindow.SelectedLevel <= xuiC_SkillInfoWindow.CurrentSkill.Level)
		{
			this.purchaseStatus = SkillActionEntryPurchase.PurchaseStatus.AlreadyOwned;
		}
		else if (!xuiC_SkillInfoWindow.CurrentSkill.CanPurchase(xuiC_SkillInfoWindow.SelectedLevel))
		{
			this.purchaseStatus = SkillActionEntryPurchase.PurchaseStatus.RequirementsNotMet;
		}
		else if (xuiC_SkillInfoWindow.CurrentSkill.Level >= xuiC_SkillInfoWindow.CurrentSkill.MaxLevel)
		{
			this.purchaseStatus = SkillActionEntryPurchase.PurchaseStatus.AtMaxLevel;
		}
		else if (this.ItemController.xui.playerUI.entityPlayer.SkillPoints < xuiC_SkillInfoWindow.CurrentSkill.GetSkillPointCost(xuiC_SkillInfoWindow.SelectedLevel))
		{
			this.purchaseStatus = SkillActionEntryPurchase.PurchaseStatus.NotEnoughPoints;
		}
		else if (xuiC_SkillInfoWindow.CurrentSkill.GetSkillPointCost() <= 0)
		{
			this.purchaseStatus = SkillActionEntryPurchase.PurchaseStatus.Free;
		}
		else
		{
			this.purchaseStatus = SkillActionEntryPurchase.PurchaseStatus.Purchasable;
			this.Enabled = true;
			return;
		}
		this.Enabled = false;
	}

	public override void OnActivated()
	{
		EntityPlayerLocal entityPlayer = base.ItemController.xui.playerUI.entityPlayer;
		XUiC_SkillInfoWindow xuiC_SkillInfoWindow = (XUiC_SkillInfoWindow)this.ItemController;
		int selectedLevel = xuiC_SkillInfoWindow.SelectedLevel;
		// The refresh checks are repeated, so activation cannot buy when they fail. These early
		// returns show no tooltip.
		if (!xuiC_SkillInfoWindow.CurrentSkill.CanPurchase(selectedLevel))
		{
			return;
		}
		if (xuiC_SkillInfoWindow.CurrentSkill.Level >= xuiC_SkillInfoWindow.CurrentSkill.MaxLevel)
		{
			return;
		}
		if (entityPlayer.SkillPoints < xuiC_SkillInfoWindow.CurrentSkill.GetSkillPointCost(selectedLevel))
		{
			return;
		}
		if (xuiC_SkillInfoWindow.CurrentSkill.GetSkillPointCost() <= 0)
		{
			return;
		}
		// The cost for the selected level is deducted once, then Level is raised one step at a
		// time. Example: Level 1 with selectedLevel 3 increments twice, reaching 3.
		entityPlayer.SkillPoints -= xuiC_SkillInfoWindow.CurrentSkill.GetSkillPointCost(selectedLevel);
		Skill currentSkill = xuiC_SkillInfoWindow.CurrentSkill;
		for (int i = currentSkill.Level; i < selectedLevel; i++)
		{
			xuiC_SkillInfoWindow.CurrentSkill.Level++;
		}
		// Only a client sends the new level to the server, through a packet; the server applies it
		// locally.
		if (!Steam.Network.IsServer)
		{
			SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(new NetPackageEntitySetSkillLevelServer(entityPlayer.entityId, xuiC_SkillInfoWindow.CurrentSkill.Id, xuiC_SkillInfoWindow.CurrentSkill.Level), false);
		}
		QuestEventManager.Current.SpendSkillPoint(xuiC_SkillInfoWindow.CurrentSkill);
		// Bindings are refreshed and children marked dirty so the window shows the new level, and
		// bPlayerStatsChanged flags the stats update.
		xuiC_SkillInfoWindow.WindowGroup.Controller.RefreshBindingsSelfAndChildren();
		xuiC_SkillInfoWindow.WindowGroup.Controller.SetAllChildrenDirty();
		entityPlayer.bPlayerStatsChanged = true;
	}

	public override void OnDisabledActivate()
	{
		EntityPlayerLocal entityPlayer = base.ItemController.xui.playerUI.entityPlayer;
		// The tooltip follows the purchaseStatus from the last refresh. Purchasable shows nothing.
		switch (this.purchaseStatus)
		{
		case SkillActionEntryPurchase.PurchaseStatus.NotEnoughPoints:
			GameManager.ShowTooltip(entityPlayer, this.notEnoughPointsText);
			return;
		case SkillActionEntryPurchase.PurchaseStatus.AtMaxLevel:
			GameManager.ShowTooltip(entityPlayer, this.maxLevelText);
			return;
		case SkillActionEntryPurchase.PurchaseStatus.RequirementsNotMet:
			GameManager.ShowTooltip(entityPlayer, this.requirementsNotMetText);
			return;
		case SkillActionEntryPurchase.PurchaseStatus.Free:
			GameManager.ShowTooltip(entityPlayer, this.freeText);
			return;
		case SkillActionEntryPurchase.PurchaseStatus.AlreadyOwned:
			GameManager.ShowTooltip(entityPlayer, this.alreadyOwnedText);
			return;
		default:
			return;
		}
	}

	private SkillActionEntryPurchase.PurchaseStatus purchaseStatus;

	private string notEnoughPointsText;

	private string maxLevelText;

	private string requirementsNotMetText;

	private string freeText;

	private string alreadyOwnedText;

	private enum PurchaseStatus
	{
		Purchasable,
		RequirementsNotMet,
		NotEnoughPoints,
		AtMaxLevel,
		Free,
		AlreadyOwned
	}
}

public class SkillActionEntryRelated : BaseItemActionEntry
{
	/// <summary>
	/// The related-skill entry is always disabled: activating it does nothing, and a disabled tap
	/// shows the visit-skill-book text.
	/// </summary>
	public SkillActionEntryRelated(XUiController controller) : base(controller, "rpgRelatedSkillHeader", "ui_game_symbol_issue", BaseItemActionEntry.GamepadShortCut.DPadUp, "itemActionEat", "ui_denied")
	{
		this.Enabled = false;
		this.visitSkillBookText = Localization.Get("purchaseVisitSkillBook", string.Empty);
	}

	public override void OnActivated()
	{
	}

	public override void OnDisabledActivate()
	{
		GameManager.ShowTooltip(base.ItemController.xui.playerUI.entityPlayer, this.visitSkillBookText);
	}

	private string visitSkillBookText;
}
