/// <summary>
/// The tile entity of a powered ranged trap (a turret): its ammo slots, which take only the ammo item
/// its block names (AmmoItem), whether the player locked them, and whom it shoots, a bit each: self 1,
/// allies 2, strangers 4, zombies 8.
/// </summary>
public class TileEntityPoweredRangedTrap : TileEntityPowered
{
	public ItemStack[] ItemSlots;

	public bool IsLocked;

	public int TargetType = 12;

	/// <summary>The rounds in the ammo slots, as last counted.</summary>
	public int AmmoCount;

	public TileEntityPoweredRangedTrap(Chunk _chunk) : base(_chunk)
	{
		this.ItemSlots = ItemStack.CreateArray(3);
	}

	public override PowerItem.PowerItemTypes PowerItemType
	{
		get
		{
			return PowerItem.PowerItemTypes.RangedTrap;
		}
	}

	public override TileEntityType GetTileEntityType()
	{
		return TileEntityType.PoweredRangedTrap;
	}

	public ItemClass AmmoItem
	{
		get
		{
			return ItemClass.GetItemClass(this.block().Properties.Values["AmmoItem"]);
		}
	}

	/// <summary>Whether the window shows the targeting options; a block may hide them (ShowTargeting false).</summary>
	public bool ShowTargeting
	{
		get
		{
			string value;
			return !this.block().Properties.Values.TryGetValue("ShowTargeting", out value) || bool.Parse(value);
		}
	}

	public bool TargetSelf
	{
		get
		{
			return (this.TargetType & 1) != 0;
		}
	}

	public bool TargetAllies
	{
		get
		{
			return (this.TargetType & 2) != 0;
		}
	}

	public bool TargetStrangers
	{
		get
		{
			return (this.TargetType & 4) != 0;
		}
	}

	public bool TargetZombies
	{
		get
		{
			return (this.TargetType & 8) != 0;
		}
	}

	private Block block()
	{
		return Block.list[this.chunk.GetBlock(this.localChunkPos).type];
	}

	public void CalcAmmoCountForTrap()
	{
		ItemClass ammo = this.AmmoItem;
		this.AmmoCount = 0;
		foreach (ItemStack stack in this.ItemSlots)
		{
			if (!stack.IsEmpty() && stack.itemValue.ItemClass == ammo)
			{
				this.AmmoCount += stack.count;
			}
		}
	}

	/// <summary>Puts what fits of the stack into the slots (onto ammo already there, then into empty slots); the stack keeps the rest.</summary>
	public void TryStackItem(ItemStack _stack)
	{
		int max = _stack.itemValue.ItemClass.Stacknumber.Value;
		for (int pass = 0; pass < 2 && _stack.count > 0; pass++)
		{
			for (int i = 0; i < this.ItemSlots.Length && _stack.count > 0; i++)
			{
				ItemStack slot = this.ItemSlots[i];
				if (pass == 0 ? !slot.IsEmpty() && slot.itemValue.type == _stack.itemValue.type : slot.IsEmpty())
				{
					int moved = System.Math.Min(max - slot.count, _stack.count);
					this.ItemSlots[i] = new ItemStack(_stack.itemValue, slot.count + moved);
					_stack.count -= moved;
				}
			}
		}
		this.CalcAmmoCountForTrap();
	}
}
