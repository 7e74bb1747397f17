using UnityEngine;

/// <summary>
/// A grid of item slots in an NGUI window: its stacks, whether items may be dropped on it and swapped
/// with the one held, and the sound of a placed item. A stack in a slot is a child item object of the
/// slot.
/// </summary>
public class NGuiInvGrid : MonoBehaviour
{
    public bool IsExchangeable = true;

    public AudioClip PlaceSound;

    public bool DropEnabled = true;

    protected ItemStack[] items = ItemStack.CreateArray(0);

    public virtual bool IsDropEnabled()
    {
        return this.DropEnabled;
    }

    public ItemStack[] GetItemStack()
    {
        return this.items;
    }

    public virtual void OnItemAdded(int _idx, ItemStack _stack)
    {
        this.items[_idx] = _stack;
    }

    public virtual void OnItemRemoved(int _idx)
    {
        this.items[_idx] = ItemStack.Empty.Clone();
    }

    /// <summary>Puts an item object holding the stack into the slot.</summary>
    public static NGuiDragAndDropItem SetItemInSlot(NGuiInvGrid _grid, GameObject _slot, ItemStack _stack)
    {
        GameObject go = new GameObject("Item");
        go.transform.SetParent(_slot.transform, false);
        go.AddComponent<BoxCollider>();
        NGuiDragAndDropItem item = go.AddComponent<NGuiDragAndDropItem>();
        item.grid = _grid;
        NGuiDragAndDropContainer container = _slot.GetComponent<NGuiDragAndDropContainer>();
        item.slotIndex = container != null ? container.Index : 0;
        item.SetItemStack(_stack);
        return item;
    }

    /// <summary>Turns the colliders of the items in the UI's slots on (clicks reach the items) or off (clicks reach the slots).</summary>
    public static void EnableSlotColliders(NGuiDragAndDropItemRoot _root, bool _bEnable)
    {
        Transform ui = _root.UIRootTransform != null ? _root.UIRootTransform : _root.transform.root;
        foreach (NGuiDragAndDropItem item in ui.GetComponentsInChildren<NGuiDragAndDropItem>(true))
        {
            BoxCollider collider = item.GetComponent<BoxCollider>();
            if (collider != null && item != _root.item)
            {
                collider.enabled = _bEnable;
            }
        }
    }
}
