/*
 * Models a campfire block that burns stacked fuel and cooks recipes from a four-slot input grid as
 * game ticks pass. UpdateTick measures the ticks since the last peek and sets the block's meta to
 * match whether any fuel remains. While burning, it spends that time first in updateFuel and then,
 * if cooking, in updateInput. Burn time is split between softBurnTicksLeft, for the item already
 * taken from the slots, and totalBurnTimeTicks, recomputed from the fuel slots; both count 20
 * ticks per fuel-value unit. read and write move the same slots as full state for persistence and
 * clients, or as per-slot deltas against the last server snapshot.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class TileEntityCampfire : TileEntity
{
	/// <summary>
	/// Bit flags ORed into dataObject; each is a distinct power of two, so several can be set in
	/// one update.
	/// </summary>
	public const int ChangedFuel = 1;

	public const int ChangedInput = 2;

	public const int OutputItemAdded = 4;

	private const float cMinutesPerFuel = 1f;

	private const float cMinutesPerDigest = 0.1f;

	/// <summary>
	/// Fuel slots: the last index is the one burned next, and shiftFuel moves stacks toward it.
	/// </summary>
	private ItemStack[] fuel;

	private ItemStack[] input;

	private ItemStack utensil;

	private ItemStack output;

	private Recipe currentRecipe;

	/// <summary>
	/// Ticks left on the item already pulled from the fuel slots; updateFuel lets it drop below
	/// zero until it pulls the next item.
	/// </summary>
	private int softBurnTicksLeft;

	/// <summary>
	/// GameTimer tick of the last update; 0 means there was no earlier peek, so the first elapsed
	/// time counts as 0.
	/// </summary>
	private ulong worldTickTimeLastPeek;

	public bool isCooking;

	private int totalBurnTimeTicks;

	private float cookingTimeLeft;

	/// <summary>
	/// Snapshots taken on the last FromServer read; the ToServer write sends deltas against them.
	/// </summary>
	private ItemStack[] fuelServer;
	private ItemStack[] inputServer;
	private ItemStack utensilServer = ItemStack.Empty.Clone();
	private ItemStack outputServer = ItemStack.Empty.Clone();

	private ItemValue burningItemValue = ItemValue.None.Clone();

	public TileEntityCampfire(Chunk _chunk) : base(_chunk)
	{
		fuel = ItemStack.CreateArray(3);
		input = ItemStack.CreateArray(4);
		utensil = ItemStack.Empty.Clone();
		output = ItemStack.Empty.Clone();
		softBurnTicksLeft = 0;
		dataObject = 0;
	}

	/// <summary>
	/// Sets meta to 0 when no fuel is left and to 15 when fuel exists but meta is 0. It writes only
	/// on those changes, so there is no RPC every tick, and any other nonzero meta is left as it
	/// is.
	/// </summary>
	private void forceSetBlockMetaTo(World world)
	{
		BlockValue block = world.GetBlock(ToWorldPos());
		if (!CanOperate(GameTimer.Instance.ticks))
		{
			if (block.meta != 0)
			{
				block.meta = 0;
				world.SetBlockRPC(ToWorldPos(), block);
				return;
			}
		}
		if (CanOperate(GameTimer.Instance.ticks))
		{
			if (block.meta == 0)
			{
				block.meta = 15;
				world.SetBlockRPC(ToWorldPos(), block);
				return;
			}
		}
	}

	public override bool IsActive(World world)
	{
		// Reads the block meta, so it reflects the last forceSetBlockMetaTo call rather than the
		// fuel counters.
		return !(world.GetBlock(ToWorldPos()).meta == 0);
	}

	public bool CanOperate(ulong _worldTimeInTicks)
	{
		return GetFuelLeft(_worldTimeInTicks) + GetFuelInStorage() > 0;
	}

	public override void UpdateTick(World world)
	{
		base.UpdateTick(world);
		updateBurnTimeStats();
		// Elapsed ticks; a last peek at 1000 and a current tick of 1010 give 10.
		int num = (this.worldTickTimeLastPeek == 0UL) ? 0 : ((int)(GameTimer.Instance.ticks - this.worldTickTimeLastPeek));
		this.worldTickTimeLastPeek = GameTimer.Instance.ticks;
		this.forceSetBlockMetaTo(world);
		if (!this.IsBurning)
		{
			this.worldTickTimeLastPeek = GameTimer.Instance.ticks;
			return;
		}
		emitHeatMapEvent(world, EnumAIDirectorChunkEvent.Campfire);
		bool flag = false;
		// Cleared on each burning tick so the flags describe only this update.
		dataObject = 0;
		// Caps the elapsed time at the remaining burn time, so a long gap cannot cook past the
		// fuel. Example: 500 elapsed with 200 soft and 100 stored ticks gives 300.
		num = Utils.FastMin(num, (int)((float)(this.totalBurnTimeTicks + this.softBurnTicksLeft) / 1f));
		flag |= this.updateFuel(num);
		if (this.isCooking)
		{
			flag |= this.updateInput(world, num);
		}
		if (flag)
		{
			this.setModified();
		}
	}

	public void Cook()
	{
		// Resetting the peek keeps ticks from before cooking started from counting toward the
		// first craft.
		this.worldTickTimeLastPeek = GameTimer.Instance.ticks;
		this.isCooking = true;
		if (this.currentRecipe != null)
		{
			this.cookingTimeLeft = this.currentRecipe.craftingTime;
		}
		this.setModified();
	}

	public bool IsInputEmpty()
	{
		foreach (ItemStack itemStack in this.input)
		{
			if (!itemStack.IsEmpty())
			{
				return false;
			}
		}
		return true;
	}

	public Recipe GetRecipeFromInputGrid()
	{
		List<Recipe> craftingAreaRecipes = new List<Recipe>();
		craftingAreaRecipes.AddRange(CraftingManager.GetCraftingAreaRecipes(A.US.ZZ(124747)));
		// Sorts by ingredient count, highest first, so a three-ingredient recipe is tried before a
		// one-ingredient recipe that uses the same items.
		craftingAreaRecipes.Sort(new Comparison<Recipe>(this.CompareRecipes));
		int i = 0;
		while (i < craftingAreaRecipes.Count)
		{
			Recipe recipe = craftingAreaRecipes[i];
			// Matching runs on a clone so the input is not used up, and the utensil's type must
			// equal the recipe's craftingToolType.
			if (recipe.craftingToolType == this.utensil.itemValue.type && recipe.RemoveRecipeFromItemStack(ItemStack.Clone(this.input), 1) > 0)
			{
				return recipe;
			}
			i++;
		}
		return null;
	}

	protected int CompareRecipes(Recipe r1, Recipe r2)
	{
		// A positive result when r2 has more ingredients places r2 first.
		return r2.ingredients.Count - r1.ingredients.Count;
	}

	private bool updateInput(World world, int _time)
	{
		if (this.currentRecipe == null || !this.isCooking)
		{
			return false;
		}
		// Converts ticks at 20 per craftingTime unit; 40 ticks subtract 2.
		this.cookingTimeLeft -= _time / 20f;
		// Loops so one long update can finish several crafts, carrying the leftover negative time
		// forward by adding craftingTime.
		while (cookingTimeLeft < 0f)
		{
			// A craft needs the ingredients and an output slot that is empty or holds the same item.
			if (this.currentRecipe.RemoveRecipeFromItemStack(ItemStack.Clone(this.input), 1) > 0 && (this.output.IsEmpty() || this.output.itemValue.type == this.currentRecipe.itemValueType))
			{
				this.currentRecipe.RemoveRecipeFromItemStack(this.input, 1);
				// Rebuilds the output with the summed count; an existing 3 plus a recipe count of
				// 2 gives 5.
				this.output = new ItemStack(new ItemValue(this.currentRecipe.itemValueType, false), (this.output.IsEmpty() ? 0 : this.output.count) + this.currentRecipe.count);
				dataObject |= OutputItemAdded; dataObject |= ChangedInput;
				// Stops cooking when the remaining input cannot make one more craft.
				if (this.currentRecipe.RemoveRecipeFromItemStack(ItemStack.Clone(this.input), 1) <= 0)
				{
					this.currentRecipe = null;
					this.isCooking = false;
					this.cookingTimeLeft = 0f;
					break;
				}
				cookingTimeLeft += this.currentRecipe.craftingTime;
			}
			else
			{
				this.currentRecipe = null;
				this.isCooking = false;
				this.cookingTimeLeft = 0f;
				break;
			}
		}
		// Returns true whenever a recipe was cooking, even with no craft, so setModified runs
		// while time is still counting down.
		return true;
	}

	private bool updateFuel(int _time)
	{
		bool flag = true;
		bool flag2 = false;
		// Limits item pulls per update, so the loop ends when the slots run dry; three slots allow
		// up to four pulls.
		int num = this.fuel.Length + 1;
		if (this.totalBurnTimeTicks + this.softBurnTicksLeft > 0)
		{
			int num2 = (int)((float)_time * 1f);
			this.softBurnTicksLeft -= num2;
			while (this.softBurnTicksLeft < 0 && num > 0)
			{
				// Shifts before checking, so earlier slots refill the last slot before it is read.
				flag2 |= this.shiftFuel(this.fuel);
				if (!this.fuel[this.fuel.Length - 1].IsEmpty())
				{
					this.burningItemValue = this.fuel[this.fuel.Length - 1].itemValue;
					// Fuel value times 20 ticks; a value of 15 adds 300 ticks.
					this.softBurnTicksLeft += ItemClass.GetFuelValue(this.fuel[this.fuel.Length - 1].itemValue) * 20;
					this.fuel[this.fuel.Length - 1].count--;
					if (this.fuel[this.fuel.Length - 1].count == 0)
					{
						this.fuel[this.fuel.Length - 1].Clear();
					}
					this.dataObject |= ChangedFuel;
					flag2 |= flag;
				}
				num--;
			}
		}
		// True when a stack moved or an item was pulled.
		return flag2;
	}

	public bool IsBurning
	{
		get
		{
			return !(this.totalBurnTimeTicks + this.softBurnTicksLeft <= 0);
		}
	}
    
	/// <summary>
	/// Makes one pass from the end, where each empty slot takes its left neighbour, so an item
	/// moves one step per call. [A, empty, empty] becomes [empty, A, empty], and updateFuel calls
	/// it again on each pull.
	/// </summary>
	private bool shiftFuel(ItemStack[] arr)
	{
		if (arr.Length < 2)
		{
			return false;
		}
		bool result = false;
		for (int i = arr.Length - 1; i > 0; i--)
		{
			if (arr[i].IsEmpty() && !arr[i - 1].IsEmpty())
			{
				arr[i] = arr[i - 1].Clone();
				arr[i - 1].Clear();
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Projects the soft burn time by subtracting the ticks since the last peek, floors it at 0 and
	/// divides by 20; 300 soft ticks with 100 elapsed give 10. If either tick is 0, the unprojected
	/// value is returned.
	/// </summary>
	public int GetFuelLeft(ulong _worldTimeInTicks)
	{
		if (_worldTimeInTicks == 0UL || this.worldTickTimeLastPeek == 0UL)
		{
			return this.softBurnTicksLeft / 20;
		}
		float num = (float)(_worldTimeInTicks - this.worldTickTimeLastPeek) * 1f;
		return (int)Math.Max((float)this.softBurnTicksLeft - num, 0f) / 20;
	}

	public int GetFuelInStorage()
	{
		// Counts only fuel still in the slots, in the same 20-tick units.
		return this.totalBurnTimeTicks / 20;
	}

	public ItemStack[] GetFuel()
	{
		return this.fuel;
	}

	/// <summary>
	/// Stores a clone and clears dataObject; setModified then recomputes totalBurnTimeTicks from
	/// the new slots.
	/// </summary>
	public void SetFuel(ItemStack[] _fuel)
	{
		this.fuel = ItemStack.Clone(_fuel);
		this.dataObject = 0;
		this.setModified();
	}

	public ItemStack[] GetInput()
	{
		return this.input;
	}

	public void SetInput(ItemStack[] _input)
	{
		this.input = ItemStack.Clone(_input);
		this.dataObject = 0;
		this.setModified();
	}

	public ItemStack GetUtensil()
	{
		return this.utensil;
	}

	public void SetUtensil(ItemStack _utensil)
	{
		// Keeps the caller's stack reference rather than a clone.
		this.utensil = _utensil;
		this.dataObject = 0;
		this.setModified();
	}

	public ItemStack GetOutput()
	{
		return this.output;
	}

	public void SetOutput(ItemStack _output)
	{
		this.output = _output;
		this.setModified();
	}

	public ItemValue GetBurningItemValue()
	{
		return this.burningItemValue;
	}

	public Recipe GetCurrentRecipe()
	{
		return this.currentRecipe;
	}

	/// <summary>
	/// Does not call setModified; cookingTimeLeft is reset only for a non-null recipe.
	/// </summary>
	public void SetCurrentRecipe(Recipe _recipe)
	{
		this.currentRecipe = _recipe;
		if (_recipe != null)
		{
			this.cookingTimeLeft = _recipe.craftingTime;
		}
	}

	public float GetCookingTimeLeft()
	{
		return this.cookingTimeLeft;
	}

	protected override void setModified()
	{
		// Recomputes stored burn time before the base call, so the modified state carries current
		// totals.
		this.updateBurnTimeStats();
		base.setModified();
	}

	private void updateBurnTimeStats()
	{
		this.totalBurnTimeTicks = 0;
		for (int i = 0; i < this.fuel.Length; i++)
		{
			if (!this.fuel[i].IsEmpty())
			{
				// Two items of fuel value 15 give 15 × 2 × 20 = 600 ticks; soft burn ticks are not
				// included.
				this.totalBurnTimeTicks += ItemClass.GetFuelValue(this.fuel[i].itemValue) * this.fuel[i].count * 20;
			}
		}
	}

	public override void read(BinaryReader _br, TileEntity.StreamModeRead _eStreamMode)
	{
		base.read(_br, _eStreamMode);
		if (_eStreamMode == TileEntity.StreamModeRead.Persistency)
		{
			this.worldTickTimeLastPeek = _br.ReadUInt64();
			byte b = _br.ReadByte();
			// Slot arrays are rebuilt only when the stored count differs, and save versions below
			// 3 use ReadOld.
			if (this.fuel == null || this.fuel.Length != (int)b)
			{
				this.fuel = ItemStack.CreateArray((int)b);
			}
			if (this.readVersion < 3)
			{
				for (int i = 0; i < (int)b; i++)
				{
					this.fuel[i].ReadOld(_br);
				}
			}
			else
			{
				for (int j = 0; j < (int)b; j++)
				{
					this.fuel[j].Read(_br);
				}
			}
			byte b2 = _br.ReadByte();
			if (this.input == null || this.input.Length != (int)b2)
			{
				this.input = ItemStack.CreateArray((int)b2);
			}
			if (this.readVersion < 3)
			{
				for (int k = 0; k < (int)b2; k++)
				{
					this.input[k].ReadOld(_br);
				}
			}
			else
			{
				for (int l = 0; l < (int)b2; l++)
				{
					this.input[l].Read(_br);
				}
			}
			if (this.readVersion < 3)
			{
				this.utensil.ReadOld(_br);
				this.output.ReadOld(_br);
			}
			else
			{
				this.utensil.Read(_br);
				this.output.Read(_br);
			}
			this.softBurnTicksLeft = _br.ReadInt32();
			this.burningItemValue.Read(_br);
			this.isCooking = _br.ReadBoolean();
			this.cookingTimeLeft = _br.ReadSingle();
		}
		else if (_eStreamMode == TileEntity.StreamModeRead.FromClient)
		{
			byte b3 = _br.ReadByte();
			for (int m = 0; m < (int)b3; m++)
			{
				// Indices beyond the local array read into a throwaway stack, so the stream stays
				// aligned.
				ItemStack fuelSlot = (m < this.fuel.Length) ? this.fuel[m] : ItemStack.Empty.Clone();
				fuelSlot.ReadDelta(_br, fuelSlot);
			}
			byte b4 = _br.ReadByte();
			for (int n = 0; n < (int)b4; n++)
			{
				ItemStack inputSlot = (n < this.input.Length) ? this.input[n] : ItemStack.Empty.Clone();
				inputSlot.ReadDelta(_br, inputSlot);
			}
			this.utensil.ReadDelta(_br, this.utensil);
			this.output.ReadDelta(_br, this.output);
			bool flag = _br.ReadBoolean();
			// A client that starts cooking resets the peek and timer, as Cook does.
			if (flag && !this.isCooking)
			{
				this.worldTickTimeLastPeek = GameTimer.Instance.ticks;
				if (this.currentRecipe != null)
				{
					this.cookingTimeLeft = this.currentRecipe.craftingTime;
				}
			}
			this.isCooking = flag;
		}
		else if (_eStreamMode == TileEntity.StreamModeRead.FromServer)
		{
			// While waiting for a server response, incoming slot data is read into scratch stacks
			// and dropped. This keeps local edits while the stream still advances, and snapshots
			// update only when not waiting.
			if (this.bWaitingForServerResponse)
			{
				Log.Warning(A.US.ZZ(254791));
			}
			byte b5 = _br.ReadByte();
			if (this.fuel == null || this.fuel.Length != (int)b5)
			{
				this.fuel = ItemStack.CreateArray((int)b5);
			}
			if (!this.bWaitingForServerResponse)
			{
				for (int num = 0; num < (int)b5; num++)
				{
					this.fuel[num].Read(_br);
				}
				this.fuelServer = ItemStack.Clone(this.fuel);
			}
			else
			{
				ItemStack itemStack12 = ItemStack.Empty.Clone();
				for (int num2 = 0; num2 < (int)b5; num2++)
				{
					itemStack12.Read(_br);
				}
			}
			byte b6 = _br.ReadByte();
			if (this.input == null || this.input.Length != (int)b6)
			{
				this.input = ItemStack.CreateArray((int)b6);
			}
			if (!this.bWaitingForServerResponse)
			{
				for (int num3 = 0; num3 < (int)b6; num3++)
				{
					this.input[num3].Read(_br);
				}
				this.inputServer = ItemStack.Clone(this.input);
			}
			else
			{
				ItemStack itemStack15 = ItemStack.Empty.Clone();
				for (int num4 = 0; num4 < (int)b6; num4++)
				{
					itemStack15.Read(_br);
				}
			}
			if (!this.bWaitingForServerResponse)
			{
				this.utensil.Read(_br);
				this.utensilServer = this.utensil.Clone();
			}
			else
			{
				ItemStack.Empty.Clone().Read(_br);
			}
			if (!this.bWaitingForServerResponse)
			{
				this.output.Read(_br);
				this.outputServer = this.output.Clone();
			}
			else
			{
				ItemStack.Empty.Clone().Read(_br);
			}
			this.softBurnTicksLeft = _br.ReadInt32();
			this.burningItemValue.Read(_br);
			this.isCooking = _br.ReadBoolean();
			this.cookingTimeLeft = _br.ReadSingle();
		}
		// After any read, stored burn time is recomputed and the recipe is chosen again from the
		// input and utensil.
		this.updateBurnTimeStats();
		this.currentRecipe = this.GetRecipeFromInputGrid();
	}

	public override void write(BinaryWriter _bw, TileEntity.StreamModeWrite _eStreamMode)
	{
		base.write(_bw, _eStreamMode);
		// Field order must match the Persistency branch of read; slot counts are written as one
		// byte each.
		if (_eStreamMode == TileEntity.StreamModeWrite.Persistency)
		{
			_bw.Write(this.worldTickTimeLastPeek);
			_bw.Write((byte)this.fuel.Length);
			for (int i = 0; i < this.fuel.Length; i++)
			{
				this.fuel[i].Write(_bw);
			}
			_bw.Write((byte)this.input.Length);
			for (int j = 0; j < this.input.Length; j++)
			{
				this.input[j].Write(_bw);
			}
			this.utensil.Write(_bw);
			this.output.Write(_bw);
			_bw.Write(this.softBurnTicksLeft);
			this.burningItemValue.Write(_bw);
			_bw.Write(this.isCooking);
			_bw.Write(this.cookingTimeLeft);
			return;
		}
		// Sends slot deltas against the snapshots plus isCooking, with no burn state; the
		// FromClient branch of read consumes it.
		if (_eStreamMode == TileEntity.StreamModeWrite.ToServer)
		{
			_bw.Write((byte)this.fuel.Length);
			for (int k = 0; k < this.fuel.Length; k++)
			{
				this.fuel[k].WriteDelta(_bw, (this.fuelServer == null) ? ItemStack.Empty.Clone() : this.fuelServer[k]);
			}
			_bw.Write((byte)this.input.Length);
			for (int l = 0; l < this.input.Length; l++)
			{
				this.input[l].WriteDelta(_bw, (this.inputServer == null) ? ItemStack.Empty.Clone() : this.inputServer[l]);
			}
			this.utensil.WriteDelta(_bw, this.utensilServer);
			this.output.WriteDelta(_bw, this.outputServer);
			_bw.Write(this.isCooking);
			return;
		}
		// Same layout as persistence without the peek tick, matching the FromServer branch of
		// read.
		if (_eStreamMode == TileEntity.StreamModeWrite.ToClient)
		{
			_bw.Write((byte)this.fuel.Length);
			for (int m = 0; m < this.fuel.Length; m++)
			{
				this.fuel[m].Write(_bw);
			}
			_bw.Write((byte)this.input.Length);
			for (int n = 0; n < this.input.Length; n++)
			{
				this.input[n].Write(_bw);
			}
			this.utensil.Write(_bw);
			this.output.Write(_bw);
			_bw.Write(this.softBurnTicksLeft);
			this.burningItemValue.Write(_bw);
			_bw.Write(this.isCooking);
			_bw.Write(this.cookingTimeLeft);
		}
	}

	public override TileEntityType GetTileEntityType()
	{
		return TileEntityType.Campfire;
	}
}
