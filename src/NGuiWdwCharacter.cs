/*
 * Fills each equipment slot of the character window from what the local player wears, taking the
 * player's UI from the window's parents or else the primary player's.
 */
using UnityEngine;

/// <summary>The character window: the player's equipment slots beside a preview of the character.</summary>
public class NGuiWdwCharacter : MonoBehaviour
{
    public NGuiInvGridEquipment[] EquipmentSlots = new NGuiInvGridEquipment[0];

    /// <summary>The slots show what the player wears now.</summary>
    public void UpdatePreview()
    {
        LocalPlayerUI ui = this.GetComponentInParent<LocalPlayerUI>() ?? LocalPlayerUI.GetUIForPrimaryPlayer();
        EntityPlayerLocal player = ui == null ? null : ui.entityPlayer;
        if (player == null)
        {
            return;
        }
        foreach (NGuiInvGridEquipment slot in this.EquipmentSlots)
        {
            slot.OnItemRemoved(0);
            // Every slot index of every layer is scanned, and names compare ignoring case, so a
            // later match overwrites an earlier one at index 0 and the highest matching index
            // stays shown.
            for (int i = 0; i < (int)XMLData.Item.EnumEquipmentSlot.Count * Equipment.LAYERS; i++)
            {
                ItemValue worn = player.equipment.GetSlotItem(i);
                if (worn != null && !worn.IsEmpty() && NGuiInvGridEquipment.GetUISlot(worn.type).ToLower() == slot.UISlotName.ToLower())
                {
                    slot.OnItemAdded(0, new ItemStack(worn.Clone(), 1));
                }
            }
        }
    }
}
