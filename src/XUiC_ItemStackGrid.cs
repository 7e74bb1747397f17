using System.Collections.Generic;

/// <summary>
/// A grid of stack slots: over the player's backpack (or toolbelt) SetStacks shows the stacks as
/// the grid opens, and a slot's change is written back to the player's items. Grids over other
/// stacks (a container, a combine grid, a trap's ammo) override where their stacks come from and go
/// (UpdateBackend hands the grid's stacks to their owner).
/// </summary>
public class XUiC_ItemStackGrid : XUiController
{
	protected XUiC_ItemStack[] itemControllers = new XUiC_ItemStack[0];

	/// <summary>The stacks the slots show, one a slot.</summary>
	protected ItemStack[] items = new ItemStack[0];

	protected virtual XUiC_ItemStack.StackLocationTypes StackLocation
	{
		get
		{
			return XUiC_ItemStack.StackLocationTypes.Backpack;
		}
	}

	public override void Init()
	{
		base.Init();
		List<XUiC_ItemStack> slots = new List<XUiC_ItemStack>();
		foreach (XUiController child in this.GetChildrenByType<XUiC_ItemStack>())
		{
			XUiC_ItemStack slot = (XUiC_ItemStack)child;
			slot.SlotNumber = slots.Count;
			slot.StackLocation = this.StackLocation;
			slot.SlotChangedEvent += this.HandleSlotChangedEvent;
			slots.Add(slot);
		}
		this.itemControllers = slots.ToArray();
		this.items = slots.ConvertAll(_slot => _slot.ItemStack).ToArray();
	}

	public override void OnOpen()
	{
		base.OnOpen();
		ItemStack[] stacks = this.GetSlots();
		if (stacks != null)
		{
			this.SetStacks(stacks);
		}
	}

	/// <summary>The stacks shown as the grid opens: the toolbelt's or the backpack's; null for other grids.</summary>
	protected virtual ItemStack[] GetSlots()
	{
		switch (this.StackLocation)
		{
			case XUiC_ItemStack.StackLocationTypes.ToolBelt:
				return this.xui.PlayerInventory.Toolbelt.GetSlots();
			case XUiC_ItemStack.StackLocationTypes.Backpack:
				return this.xui.playerUI.entityPlayer.bag.GetSlots();
			default:
				return null;
		}
	}

	/// <summary>Shows the stacks in the slots, without writing them back.</summary>
	public void SetStacks(ItemStack[] _stacks)
	{
		this.items = new ItemStack[this.itemControllers.Length];
		for (int i = 0; i < this.itemControllers.Length; i++)
		{
			this.items[i] = i < _stacks.Length ? _stacks[i] : ItemStack.Empty.Clone();
			this.itemControllers[i].SlotChangedEvent -= this.HandleSlotChangedEvent;
			this.itemControllers[i].ItemStack = this.items[i];
			this.itemControllers[i].SlotChangedEvent += this.HandleSlotChangedEvent;
		}
	}

	public virtual void HandleSlotChangedEvent(int _slotNumber, ItemStack _stack)
	{
		this.items[_slotNumber] = _stack;
		EntityPlayer player = this.xui.playerUI.entityPlayer;
		if (this.StackLocation == XUiC_ItemStack.StackLocationTypes.ToolBelt)
		{
			player.inventory.SetItem(_slotNumber, _stack);
			player.inventory.OnUpdate();
		}
		else if (this.StackLocation == XUiC_ItemStack.StackLocationTypes.Backpack)
		{
			player.bag.SetSlot(_slotNumber, _stack);
		}
		this.UpdateBackend(this.items);
	}

	/// <summary>Hands the grid's stacks to their owner; the player's grids have written the changed slot already.</summary>
	protected virtual void UpdateBackend(ItemStack[] _stackList)
	{
	}
}
