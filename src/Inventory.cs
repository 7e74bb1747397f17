/// <summary>
/// What an entity carries at hand: the item it holds and the state of that item's actions. A player's
/// is its toolbelt too: slots 0 to 7 hold what the player carries at hand, and slot 8 holds an item
/// while it is being used. The focused slot is the one selected, the holding slot the one in hand.
/// </summary>
public class Inventory
{
	public const int PUBLIC_SLOTS = 8;

	private readonly ItemStack[] slots = new ItemStack[Inventory.PUBLIC_SLOTS + 1];

	private readonly EntityAlive entity;

	public ItemClass holdingItem;

	public ItemInventoryData holdingItemData;

	private int focusedItemIdx;

	private int holdingItemIdx;

	/// <summary>Raised by OnUpdate, after the slots changed.</summary>
	public event System.Action OnToolbeltItemsChangedInternal;

	public Inventory(EntityAlive _entity)
	{
		this.entity = _entity;
		for (int i = 0; i < this.slots.Length; i++)
		{
			this.slots[i] = ItemStack.Empty.Clone();
		}
	}

	public ItemStack GetItem(int _idx)
	{
		return this.slots[_idx];
	}

	public void SetItem(int _idx, ItemStack _stack)
	{
		this.slots[_idx] = _stack;
	}

	public ItemStack[] GetSlots()
	{
		return this.slots;
	}

	/// <summary>Adds the stack to the toolbelt; false (and nothing added) when it does not all fit.</summary>
	public bool AddItem(ItemStack _stack)
	{
		bool added = Bag.AddItemToSlots(this.slots, Inventory.PUBLIC_SLOTS, _stack);
		if (added)
		{
			this.OnUpdate();
		}
		return added;
	}

	/// <summary>The held item is taken up again (after the model was rebuilt).</summary>
	public void ForceHoldingItemUpdate()
	{
		this.OnUpdate();
	}

	public int GetFocusedItemIdx()
	{
		return this.focusedItemIdx;
	}

	public void SetFocusedItemIdx(int _idx)
	{
		this.focusedItemIdx = _idx;
	}

	public void SetHoldingItemIdx(int _idx)
	{
		this.holdingItemIdx = _idx;
	}

	/// <summary>Takes the item in hand at once; there is no holstering to wait for here.</summary>
	public void SetHoldingItemIdxNoHolsterTime(int _idx)
	{
		this.holdingItemIdx = _idx;
	}

	/// <summary>Tells the listeners that the slots changed.</summary>
	public void OnUpdate()
	{
		if (this.OnToolbeltItemsChangedInternal != null)
		{
			this.OnToolbeltItemsChangedInternal();
		}
	}

	/// <summary>Runs the held item's action of that index, pressed or released.</summary>
	public void Execute(int _actionIdx, bool _bReleased, PlayerActionsLocal _playerActions)
	{
		ItemStack holding = this.slots[this.holdingItemIdx];
		ItemClass itemClass = holding.itemValue.ItemClass;
		if (itemClass != null && itemClass.Actions[_actionIdx] != null)
		{
			itemClass.Actions[_actionIdx].ExecuteAction(new ItemActionData(this.entity, holding), _bReleased);
		}
	}

	/// <summary>Takes the item in hand, with fresh data for each of its actions.</summary>
	public void SetHoldingItem(ItemClass _itemClass)
	{
		this.holdingItem = _itemClass;
		this.holdingItemData = new ItemInventoryData(this.entity, _itemClass);
	}
}
