using System.Collections.Generic;

/// <summary>
/// A grid of stack slots: over the player's backpack (or toolbelt) SetStacks shows the stacks as
/// the grid opens, and a slot's change is written back to the player's items. Grids over other
/// stacks (a container, a combine grid) override where their stacks come from and go.
/// </summary>
public class XUiC_ItemStackGrid : XUiController
{
	protected List<XUiC_ItemStack> itemControllers = new List<XUiC_ItemStack>();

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
		foreach (XUiController child in this.GetChildrenByType<XUiC_ItemStack>())
		{
			XUiC_ItemStack slot = (XUiC_ItemStack)child;
			slot.SlotNumber = this.itemControllers.Count;
			slot.StackLocation = this.StackLocation;
			slot.SlotChangedEvent += this.HandleSlotChangedEvent;
			this.itemControllers.Add(slot);
		}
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
		for (int i = 0; i < this.itemControllers.Count; i++)
		{
			this.itemControllers[i].SlotChangedEvent -= this.HandleSlotChangedEvent;
			this.itemControllers[i].ItemStack = i < _stacks.Length ? _stacks[i] : ItemStack.Empty.Clone();
			this.itemControllers[i].SlotChangedEvent += this.HandleSlotChangedEvent;
		}
	}

	protected virtual void HandleSlotChangedEvent(int _slotNumber, ItemStack _stack)
	{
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
	}
}
