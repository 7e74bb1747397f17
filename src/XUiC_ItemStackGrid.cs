using System.Collections.Generic;

/// <summary>
/// A grid of stack slots over a player's backpack or toolbelt: SetStacks shows the stacks, and a
/// slot's change is written back to the player's items.
/// </summary>
public class XUiC_ItemStackGrid : XUiController
{
	public XUiC_ItemStack.StackLocationTypes StackLocation;

	protected List<XUiC_ItemStack> itemControllers = new List<XUiC_ItemStack>();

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
		this.SetStacks(this.StackLocation == XUiC_ItemStack.StackLocationTypes.ToolBelt ? this.xui.PlayerInventory.Toolbelt.GetSlots() : this.xui.playerUI.entityPlayer.bag.GetSlots());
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

	private void HandleSlotChangedEvent(int _slotNumber, ItemStack _stack)
	{
		EntityPlayer player = this.xui.playerUI.entityPlayer;
		if (this.StackLocation == XUiC_ItemStack.StackLocationTypes.ToolBelt)
		{
			player.inventory.SetItem(_slotNumber, _stack);
			player.inventory.OnUpdate();
		}
		else
		{
			player.bag.SetSlot(_slotNumber, _stack);
		}
	}
}
