using System.Collections.Generic;

/// <summary>
/// The actions offered for the item, recipe, trader item, skill or service selected: the builder
/// makes the entries that apply and shows each in one of the list's rows (XUiC_ItemActionEntry).
/// </summary>
public class XUiC_ItemActionList : XUiController
{
	public enum ItemActionListTypes
	{
		None,
		Item,
		Equipment,
		Creative,
		Part,
		Trader,
		Recipe,
		Skill
	}

	public readonly List<BaseItemActionEntry> ItemActionEntries = new List<BaseItemActionEntry>();

	/// <summary>Builds the entries for the controller's item, as the list type shows it.</summary>
	public void SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes _actionListType, XUiController _itemController)
	{
		this.ItemActionEntries.Clear();
		switch (_actionListType)
		{
			case XUiC_ItemActionList.ItemActionListTypes.Item:
				this.addItemEntries((XUiC_ItemStack)_itemController);
				break;
			case XUiC_ItemActionList.ItemActionListTypes.Creative:
				this.AddActionListEntry(new ItemActionEntryRecipes(_itemController));
				break;
			case XUiC_ItemActionList.ItemActionListTypes.Recipe:
			{
				XUiC_RecipeEntry recipeEntry = (XUiC_RecipeEntry)_itemController;
				this.AddActionListEntry(new ItemActionEntryCraft(_itemController, recipeEntry.WindowGroup.Controller.GetChildByType<XUiC_RecipeCraftCount>()));
				this.AddActionListEntry(new ItemActionEntryFavorite(_itemController, recipeEntry.Recipe));
				break;
			}
			case XUiC_ItemActionList.ItemActionListTypes.Trader:
				this.addTraderEntries(_itemController);
				break;
			case XUiC_ItemActionList.ItemActionListTypes.Skill:
			{
				// A locked skill without requirements comes only from its book: the entry points there.
				Skill skill = ((XUiC_SkillInfoWindow)_itemController).CurrentSkill;
				if (skill == null)
				{
					break;
				}
				if (skill.IsLocked && skill.SkillRequirements.Count == 0)
				{
					this.AddActionListEntry(new SkillActionEntryRelated(_itemController));
				}
				else
				{
					this.AddActionListEntry(new SkillActionEntryPurchase(_itemController));
				}
				break;
			}
		}
		this.showEntries();
	}

	/// <summary>Builds the entries for an in-game service: renting the vending machine open.</summary>
	public void SetServiceActionList(InGameService _service, XUiController _controller)
	{
		this.ItemActionEntries.Clear();
		if (_service.ServiceType == InGameService.InGameServiceTypes.VendingRent)
		{
			this.AddActionListEntry(new ServiceActionEntryRent(_controller, this.xui.Trader.TraderTileEntity as TileEntityVendingMachine));
		}
		this.showEntries();
	}

	/// <summary>
	/// Use for an item whose use action is one to use it up (eat, drink, heal, read, a quest),
	/// wear for clothes, equip for what the hand holds (an item with an attack) outside the
	/// toolbelt; then the recipes that use it, and drop.
	/// </summary>
	private void addItemEntries(XUiC_ItemStack _stack)
	{
		if (_stack.ItemStack.IsEmpty())
		{
			return;
		}
		ItemClass itemClass = _stack.ItemStack.itemValue.ItemClass;
		ItemActionEntryUse.ConsumeType consumeType = XUiC_ItemActionList.getConsumeType(itemClass);
		if (consumeType != ItemActionEntryUse.ConsumeType.None)
		{
			this.AddActionListEntry(new ItemActionEntryUse(_stack, consumeType));
		}
		if (XUiM_PlayerEquipment.GetSlotFromStack(_stack.ItemStack) != EquipmentSlots.None)
		{
			this.AddActionListEntry(new ItemActionEntryWear(_stack));
		}
		if (itemClass.Actions[0] is ItemActionAttack && _stack.StackLocation != XUiC_ItemStack.StackLocationTypes.ToolBelt)
		{
			this.AddActionListEntry(new ItemActionEntryEquip(_stack));
		}
		this.AddActionListEntry(new ItemActionEntryRecipes(_stack));
		this.AddActionListEntry(new ItemActionEntryDrop(_stack));
	}

	/// <summary>How the item is used up: by its use action (action 1), food by what it gains most.</summary>
	private static ItemActionEntryUse.ConsumeType getConsumeType(ItemClass _itemClass)
	{
		ItemAction action = _itemClass.Actions[1];
		ItemActionEat eat = action as ItemActionEat;
		if (eat != null)
		{
			if (eat.GainFood > 0f || eat.GainWater > 0f)
			{
				return eat.GainFood >= eat.GainWater ? ItemActionEntryUse.ConsumeType.Eat : ItemActionEntryUse.ConsumeType.Drink;
			}
			return ItemActionEntryUse.ConsumeType.Heal;
		}
		if (action is ItemActionLearnRecipe)
		{
			return ItemActionEntryUse.ConsumeType.Read;
		}
		return action is ItemActionQuest ? ItemActionEntryUse.ConsumeType.Quest : ItemActionEntryUse.ConsumeType.None;
	}

	/// <summary>Buying, and for the owner or renter of a vending machine, marking the price up or down.</summary>
	private void addTraderEntries(XUiController _itemController)
	{
		this.AddActionListEntry(new ItemActionEntryPurchase(_itemController));
		TileEntityVendingMachine vendingMachine = this.xui.Trader.TraderTileEntity as TileEntityVendingMachine;
		if (vendingMachine != null && vendingMachine.IsUserAllowed(GamePrefs.GetString(EnumGamePrefs.PlayerId)))
		{
			this.AddActionListEntry(new ItemActionEntryMarkup(_itemController));
			this.AddActionListEntry(new ItemActionEntryMarkdown(_itemController));
		}
	}

	public void AddActionListEntry(BaseItemActionEntry _entry)
	{
		_entry.ParentActionList = this;
		this.ItemActionEntries.Add(_entry);
	}

	/// <summary>Refreshes whether each entry is enabled.</summary>
	public void RefreshActionList()
	{
		foreach (BaseItemActionEntry entry in this.ItemActionEntries)
		{
			entry.RefreshEnabled();
		}
	}

	/// <summary>Each row shows the entry of its index; the rows left over are hidden.</summary>
	private void showEntries()
	{
		this.RefreshActionList();
		XUiController[] rows = this.GetChildrenByType<XUiC_ItemActionEntry>();
		for (int i = 0; i < rows.Length; i++)
		{
			((XUiC_ItemActionEntry)rows[i]).ItemActionEntry = i < this.ItemActionEntries.Count ? this.ItemActionEntries[i] : null;
		}
	}
}
