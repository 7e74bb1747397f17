/// <summary>A player's backpack: a number of slots that hold stacks.</summary>
public class Bag
{
	public const int SLOTS = 32;

	private readonly ItemStack[] slots = new ItemStack[Bag.SLOTS];

	/// <summary>Raised when a slot is set.</summary>
	public event System.Action OnBackpackItemsChangedInternal;

	public Bag()
	{
		for (int i = 0; i < this.slots.Length; i++)
		{
			this.slots[i] = ItemStack.Empty.Clone();
		}
	}

	public ItemStack[] GetSlots()
	{
		return this.slots;
	}

	/// <summary>The backpack's grid as the windows show it.</summary>
	public BagInvGrid invGrid
	{
		get { return new BagInvGrid(this); }
	}

	/// <summary>Adds the stack to the backpack; false (and nothing added) when it does not all fit.</summary>
	public bool AddItem(ItemStack _stack)
	{
		bool added = Bag.AddItemToSlots(this.slots, this.slots.Length, _stack);
		if (added && this.OnBackpackItemsChangedInternal != null)
		{
			this.OnBackpackItemsChangedInternal();
		}
		return added;
	}

	/// <summary>
	/// Puts the stack into the first _count slots: onto stacks of its item as far as they take it, the
	/// rest into the first empty slot. False, with the slots as they were, when it does not all fit.
	/// </summary>
	public static bool AddItemToSlots(ItemStack[] _slots, int _count, ItemStack _stack)
	{
		int max = ItemClass.GetForId(_stack.itemValue.type).Stacknumber.Value;
		int left = _stack.count;
		int empty = -1;
		for (int i = 0; i < _count; i++)
		{
			if (_slots[i].IsEmpty())
			{
				empty = empty < 0 ? i : empty;
			}
			else if (_slots[i].itemValue.type == _stack.itemValue.type)
			{
				left -= Utils.FastMin(left, max - _slots[i].count);
			}
		}
		if (left > 0 && empty < 0)
		{
			return false;
		}
		left = _stack.count;
		for (int i = 0; i < _count && left > 0; i++)
		{
			if (!_slots[i].IsEmpty() && _slots[i].itemValue.type == _stack.itemValue.type)
			{
				int moved = Utils.FastMin(left, max - _slots[i].count);
				_slots[i].count += moved;
				left -= moved;
			}
		}
		if (left > 0)
		{
			_slots[empty] = new ItemStack(_stack.itemValue.Clone(), left);
		}
		return true;
	}

	public void SetSlot(int _idx, ItemStack _stack)
	{
		this.slots[_idx] = _stack;
		if (this.OnBackpackItemsChangedInternal != null)
		{
			this.OnBackpackItemsChangedInternal();
		}
	}
}
