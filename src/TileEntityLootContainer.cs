using System.IO;

/// <summary>
/// A container's slots (a chest, a crate, a loot bag): how many its loot list gives it, whether a player has
/// opened it, and whether it is a player's own storage.
/// </summary>
public class TileEntityLootContainer : TileEntity
{
	public ItemStack[] items = new ItemStack[0];

	/// <summary>Its loot list, in LootContainer.lootList (its sounds and search time).</summary>
	public ushort lootListIndex;

	/// <summary>Columns and rows of its slots.</summary>
	public Vector2i containerSize;

	/// <summary>A player placed it to keep things in.</summary>
	public bool bPlayerStorage;

	/// <summary>A player has opened it; bWasTouched keeps the state from before the last opening.</summary>
	public bool bTouched;

	public bool bWasTouched;

	/// <summary>A dead player's backpack.</summary>
	public bool bPlayerBackpack;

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

	/// <summary>Gives the container columns x rows slots; _bClearItems empties them, else the items that fit stay.</summary>
	public void SetContainerSize(Vector2i _size, bool _bClearItems)
	{
		this.containerSize = _size;
		ItemStack[] old = this.items;
		this.items = ItemStack.CreateArray(_size.x * _size.y);
		for (int i = 0; !_bClearItems && i < old.Length && i < this.items.Length; i++)
		{
			this.items[i] = old[i];
		}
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

	public Vector2i GetContainerSize()
	{
		return this.containerSize;
	}

	public ItemStack[] GetItems()
	{
		return this.items;
	}

	/// <summary>Empties every slot.</summary>
	public void SetEmpty()
	{
		for (int i = 0; i < this.items.Length; i++)
		{
			this.items[i].Clear();
		}
		this.setModified();
	}

	/// <summary>Its block was destroyed: the items are lost with it.</summary>
	public override void OnDestroy()
	{
		this.SetEmpty();
	}

	public override void read(BinaryReader _br, StreamModeRead _eStreamMode)
	{
		base.read(_br, _eStreamMode);
		this.lootListIndex = _br.ReadUInt16();
		this.containerSize = new Vector2i(_br.ReadByte(), _br.ReadByte());
		this.bTouched = _br.ReadBoolean();
		this.bPlayerStorage = _br.ReadBoolean();
		this.items = ItemStack.CreateArray(_br.ReadInt16());
		foreach (ItemStack stack in this.items)
		{
			stack.Read(_br);
		}
	}

	public override void write(BinaryWriter _bw, StreamModeWrite _eStreamMode)
	{
		base.write(_bw, _eStreamMode);
		_bw.Write(this.lootListIndex);
		_bw.Write((byte)this.containerSize.x);
		_bw.Write((byte)this.containerSize.y);
		_bw.Write(this.bTouched);
		_bw.Write(this.bPlayerStorage);
		_bw.Write((short)this.items.Length);
		foreach (ItemStack stack in this.items)
		{
			stack.Write(_bw);
		}
	}
}
