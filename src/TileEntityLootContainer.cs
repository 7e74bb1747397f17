/// <summary>A container's slots (a chest, a loot bag).</summary>
public class TileEntityLootContainer : TileEntity
{
	public ItemStack[] items = new ItemStack[0];

	/// <summary>The container's entry in the loot list (its sounds and search time).</summary>
	public ushort lootListIndex;

	/// <summary>Set once a player opened it; a touched container opens without a search.</summary>
	public bool bTouched;

	/// <summary>Whether it had been opened before the current opening.</summary>
	public bool bWasTouched;

	/// <summary>Seconds a player searches it before it opens.</summary>
	public float GetOpenTime()
	{
		return LootContainer.lootList[this.lootListIndex].openTime;
	}

	public TileEntityLootContainer(Chunk _chunk) : base(_chunk)
	{
	}

	public override TileEntityType GetTileEntityType()
	{
		return TileEntityType.LootContainer;
	}

	/// <summary>The container gets that many empty slots.</summary>
	public void SetContainerSize(int _slots)
	{
		this.items = ItemStack.CreateArray(_slots);
	}

	public void UpdateSlot(int _idx, ItemStack _stack)
	{
		this.items[_idx] = _stack;
	}

	/// <summary>
	/// Moves as much of the stack as fits onto the stacks of its item from slot _startIdx on,
	/// taking it from the stack; true when all of it was stored.
	/// </summary>
	public bool TryStackItem(int _startIdx, ItemStack _stack)
	{
		int max = ItemClass.GetForId(_stack.itemValue.type).Stacknumber.Value;
		for (int i = _startIdx; i < this.items.Length && _stack.count > 0; i++)
		{
			if (!this.items[i].IsEmpty() && this.items[i].itemValue.type == _stack.itemValue.type)
			{
				int moved = Utils.FastMin(_stack.count, max - this.items[i].count);
				this.items[i].count += moved;
				_stack.count -= moved;
			}
		}
		return _stack.count == 0;
	}

	/// <summary>Puts the stack into the first empty slot; false when there is none.</summary>
	public bool AddItem(ItemStack _stack)
	{
		for (int i = 0; i < this.items.Length; i++)
		{
			if (this.items[i].IsEmpty())
			{
				this.items[i] = _stack.Clone();
				return true;
			}
		}
		return false;
	}
}
