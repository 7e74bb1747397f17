using System.Collections.Generic;

/// <summary>
/// A grid of stack slots over a player's backpack or toolbelt: SetStacks shows the stacks, and a
/// slot's change is written back to the player's items; a subclass hands the grid's stacks to its
/// own owner (UpdateBackend).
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
	}

	public override void OnOpen()
	{
		base.OnOpen();
		if (this.StackLocation == XUiC_ItemStack.StackLocationTypes.ToolBelt || this.StackLocation == XUiC_ItemStack.StackLocationTypes.Backpack)
		{
			this.SetStacks(this.StackLocation == XUiC_ItemStack.StackLocationTypes.ToolBelt ? this.xui.PlayerInventory.Toolbelt.GetSlots() : this.xui.playerUI.entityPlayer.bag.GetSlots());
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
