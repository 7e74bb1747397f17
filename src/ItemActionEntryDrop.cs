/*
 * Drops the clicked stack into the world. It removes the stack from the collected item list and
 * hands it to ItemDropServer at the player's drop position. It then plays a drop sound and empties
 * the slot.
 */
using UnityEngine;

public class ItemActionEntryDrop : BaseItemActionEntry
{
	public ItemActionEntryDrop(XUiController _controller)
		: base(_controller, "lootDrop", "ui_game_symbol_inventory", GamepadShortCut.DPadDown)
	{
	}

	public override void OnActivated()
	{
		// Does nothing when no GameManager exists.
		if ((bool)GameManager.Instance)
		{
			LocalPlayerUI playerUI = base.ItemController.xui.playerUI;
			NGUIWindowManager nguiWindowManager = playerUI.nguiWindowManager;
			XUiC_ItemStack xUiC_ItemStack = (XUiC_ItemStack)base.ItemController;
			XUiC_CollectedItemList collectedItemList = base.ItemController.xui.CollectedItemList;
			collectedItemList.RemoveItemStack(xUiC_ItemStack.ItemStack);
			// The player's own entity id is passed as the killer id, with a removal delay of 60
			// and an inexact drop position.
			GameManager.Instance.ItemDropServer(vItemStack: xUiC_ItemStack.ItemStack, _dropPos: playerUI.entityPlayer.GetDropPosition(), _motion: Vector3.zero, _entityThatKilledMe: playerUI.entityPlayer.entityId, _removeDelay: 60f, _bDropPositionIsExact: false);
			playerUI.entityPlayer.PlayOneShot("itemdrop");
			// A cloned empty stack replaces the slot's contents.
			xUiC_ItemStack.ItemStack = ItemStack.Empty.Clone();
		}
	}
}
