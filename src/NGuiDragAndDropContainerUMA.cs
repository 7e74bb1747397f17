/*
 * Equips the item held on the drag-and-drop cursor into the character window's equipment slot
 * whose name matches the item's UI slot. The held item is merged into the slot's item, placed into
 * the empty slot, or swapped with it. Each change is reported to that grid at index 0. The click
 * is ignored when no slot matches, or when any equipped item mutes the target slot. Afterwards,
 * the button sound of the slot's previous item plays if it has one.
 */
using System;
using UnityEngine;

public class NGuiDragAndDropContainerUMA : MonoBehaviour 
{
	
    public NGuiWdwCharacter characterWindow;
    private LocalPlayerUI playerUI;
	private NGuiDragAndDropItemRoot dadItemRoot;
	
    private void Start() 
    {
        playerUI = GetComponentInParent<LocalPlayerUI>();
		dadItemRoot = playerUI.nguiDragAndDropItemRoot;
    }
	
	protected void OnClick()
	{
		if (dadItemRoot.item == null)
		{
			return;
		}
		//first we decide between left and right mouse click. if right-clicked, we set the count to 1 (half the stack with shift)
		int num = 0;
        if (playerUI.uiCamera.currentTouchID == -1)
        {
            num = dadItemRoot.item.GetItemStack().count;
        }
        else if (playerUI.uiCamera.currentTouchID == -2)
        {
            // Integer halving: a held stack of 7 with shift gives 3. A stack of 1 gives 0, which
            // Max raises to 1.
            num = Mathf.Max(1, Input.GetKey(KeyCode.LeftShift) ? dadItemRoot.item.GetItemStack().count / 2 : 1);
        }
        else
        {
            return;
        }
        ItemStack itemstack = ItemStack.Empty.Clone();
		bool stackable = false;

        ItemClass itemClass = ItemClass.GetForId(this.dadItemRoot.item.GetItemStack().itemValue.type);

		// k stays 0, so every grid call below addresses index 0.
		int k = 0;
		NGuiInvGridEquipment equipmentGrid = this.GetInvGridFromItem(this.dadItemRoot.item.GetItemStack().itemValue.type);
		if (equipmentGrid == null)
		{
			return;
		}
		
		string slotName = NGuiInvGridEquipment.GetUISlot(this.dadItemRoot.item.GetItemStack().itemValue.type);
        // Muted slot names are compared with the lowercased target name, so they match only if
        // they are lowercase themselves.
        for (int i = 0; i < characterWindow.EquipmentSlots.Length; i++)
        {
            ItemValue itemValue = characterWindow.EquipmentSlots[i].GetItemStack()[0].itemValue;
            string[] mutedUISlots = NGuiInvGridEquipment.GetMutedUISlots(itemValue.type);
            foreach (string uislot in mutedUISlots)
            {
                if (uislot.Equals(slotName.ToLower()))
                {
                    return;
                }
            }
        }

		// Uses this class's GetDragAndDropItem, which first descends three levels of first
		// children.
		NGuiDragAndDropItem ditem = GetDragAndDropItem(equipmentGrid.transform);
		if (ditem != null)
		{
			// num is passed by ref, and the value AddToItemStack leaves there is what DecItemStack
			// removes from the cursor.
			if (ditem.AddToItemStack(this.dadItemRoot.item.GetItemStack().itemValue, ref num))
			{
				stackable = true;
				itemstack = ditem.GetItemStack();
			}
		} else {
			itemstack = new ItemStack(this.dadItemRoot.item.GetItemStack().itemValue.Clone(), num);
			equipmentGrid.SetItemInSlot(k, itemstack);
			NGuiInvGrid.EnableSlotColliders(this.dadItemRoot, true);
			stackable = true;
		}
		if (stackable)
		{
			this.dadItemRoot.item.DecItemStack(num);
            equipmentGrid.OnItemAdded(k, itemstack);
		} 
		else 
		{
			// Swap: the grid first drops the slot's stack, then records the held stack, and the
			// cursor takes the slot's former stack.
			ItemStack itemstack2 = ditem.GetItemStack();
            equipmentGrid.OnItemRemoved(k);
            equipmentGrid.OnItemAdded(k, this.dadItemRoot.item.GetItemStack());
            ditem.SetItemStack(this.dadItemRoot.item.GetItemStack());
			this.dadItemRoot.item.SetItemStack(itemstack2);
		}
		
		UIButtonSound component = null;
		if (ditem != null)
		{
			component = ditem.GetComponent<UIButtonSound>();
			if (component != null)
			{
				NGUITools.PlaySound(component.audioClip, component.volume, component.pitch);
			}
		}
	}
	
	/// <summary>
	/// Returns the first equipment slot whose UISlotName matches the item's UI slot, ignoring case,
	/// or null when none does.
	/// </summary>
	protected NGuiInvGridEquipment GetInvGridFromItem(int _itemType)
	{
        for (int i = 0; i < characterWindow.EquipmentSlots.Length; i++)
        {
            NGuiInvGridEquipment slot = characterWindow.EquipmentSlots[i];
            if (NGuiInvGridEquipment.GetUISlot(_itemType).ToLower().Equals(slot.UISlotName.ToLower()))
            {
                return slot;
            }
        }
		return null;
	}

	/// <summary>
	/// Expects the item holder three first-child levels below the slot. GetChild(0) throws if any
	/// of those levels has no children.
	/// </summary>
	public static NGuiDragAndDropItem GetDragAndDropItem(Transform _slot)
	{
		_slot = _slot.GetChild(0);
		_slot = _slot.GetChild(0);
		_slot = _slot.GetChild(0);
		for (int i = 0; i < _slot.childCount; i++)
		{
			Transform child = _slot.GetChild(i);
			if (child.GetComponent<NGuiDragAndDropItem>() != null)
			{
				return child.GetComponent<NGuiDragAndDropItem>();
			}
		}
		return null;
	}
}
