using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An equipment slot of the character window, named after the body slot it dresses; its item object
/// sits three levels under the slot (frame, background, item anchor).
/// </summary>
public class NGuiInvGridEquipment : NGuiInvGrid
{
    public string UISlotName;

    protected void Awake()
    {
        this.items = ItemStack.CreateArray(1);
    }

    /// <summary>Puts an item object holding the stack under the slot's item anchor.</summary>
    public void SetItemInSlot(int _idx, ItemStack _stack)
    {
        Transform anchor = this.transform.GetChild(0).GetChild(0).GetChild(0);
        NGuiDragAndDropItem item = NGuiInvGrid.SetItemInSlot(this, anchor.gameObject, _stack);
        item.slotIndex = _idx;
    }

    /// <summary>The body slot an item is worn on, or empty.</summary>
    public static string GetUISlot(int _itemType)
    {
        ItemClass itemClass = ItemClass.GetForId(_itemType);
        return itemClass == null || itemClass.EquipSlot == XMLData.Item.EnumEquipmentSlot.Count ? string.Empty : itemClass.EquipSlot.ToString();
    }

    /// <summary>The body slots an item leaves no room for while worn.</summary>
    public static string[] GetMutedUISlots(int _itemType)
    {
        ItemClass itemClass = ItemClass.GetForId(_itemType);
        return itemClass == null ? new string[0] : itemClass.MutedUISlots;
    }
}
