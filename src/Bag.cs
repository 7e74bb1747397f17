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

	public void SetSlot(int _idx, ItemStack _stack)
	{
		this.slots[_idx] = _stack;
		if (this.OnBackpackItemsChangedInternal != null)
		{
			this.OnBackpackItemsChangedInternal();
		}
	}
}
