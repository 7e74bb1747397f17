/*
 * Swaps the selected stack into the focused toolbelt slot and holds it; the stack that was there
 * goes back to the inventory, or is dropped at the player when the inventory is full.
 */
using UnityEngine;

public class ItemActionEntryEquip : BaseItemActionEntry
{
	public ItemActionEntryEquip(XUiController _controller)
		: base(_controller, "itemActionEquip", "ui_game_symbol_torch", GamepadShortCut.DPadUp)
	{
	}

	/// <summary>
	/// Enabled only while toolbelt slot 8 is empty.
	/// </summary>
	public override void RefreshEnabled()
	{
		Inventory toolbelt = base.ItemController.xui.PlayerInventory.Toolbelt;
		base.Enabled = toolbelt.GetItem(8).IsEmpty();
	}

	public override void OnActivated()
	{
		XUi xUi = base.ItemController.xui;
		EntityPlayerLocal directEntity = xUi.playerUI.entityPlayer;
		XUiM_PlayerInventory playerInventory = xUi.PlayerInventory;
		Inventory toolbelt = playerInventory.Toolbelt;
		int focusedItemIdx = playerInventory.Toolbelt.GetFocusedItemIdx();
		ItemStack itemStack = playerInventory.Toolbelt.GetItem(focusedItemIdx).Clone();
		ItemStack itemStack2 = ((XUiC_ItemStack)base.ItemController).ItemStack.Clone();
		// Does nothing when the stack being assembled is the focused toolbelt slot.
		if (xUi.AssembleItem.CurrentItemStackController != null)
		{
			XUiC_ItemStack currentItemStackController = xUi.AssembleItem.CurrentItemStackController;
			if (currentItemStackController.StackLocation == XUiC_ItemStack.StackLocationTypes.ToolBelt && currentItemStackController.SlotNumber == focusedItemIdx)
			{
				return;
			}
		}
		// Both stacks are clones, so equal stacks leave nothing to swap.
		if (!itemStack.Equals(itemStack2))
		{
			// The focused slot holds this stack while the old stack is returned, and is
			// overwritten with the new stack afterwards.
			toolbelt.SetItem(focusedItemIdx, new ItemStack(new ItemValue(1), int.MaxValue));
			toolbelt.OnUpdate();
			((XUiC_ItemStack)base.ItemController).ItemStack = ItemStack.Empty.Clone();
			if (!xUi.PlayerInventory.AddItem(itemStack))
			{
				// When the inventory cannot take the old stack, it is dropped at the player's
				// position.
				GameManager.Instance.ItemDropServer(itemStack, directEntity.GetPosition(), new Vector3(0.5f, 0f, 0.5f));
			}
			toolbelt.SetItem(focusedItemIdx, itemStack2);
			toolbelt.OnUpdate();
			toolbelt.SetHoldingItemIdx(focusedItemIdx);
		}
	}
}
