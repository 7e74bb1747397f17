using UnityEngine;

/// <summary>
/// An item stack in a grid slot, or held on the pointer. A click on a slot's item while nothing is
/// held picks it up: it leaves its grid and follows the pointer under the UI's drag-and-drop root.
/// </summary>
public class NGuiDragAndDropItem : MonoBehaviour
{
    public NGuiInvGrid grid;

    public int slotIndex;

    private ItemStack itemStack = ItemStack.Empty.Clone();

    public ItemStack GetItemStack()
    {
        return this.itemStack;
    }

    public void SetItemStack(ItemStack _stack)
    {
        this.itemStack = _stack;
        if (this.grid != null)
        {
            this.grid.GetItemStack()[this.slotIndex] = _stack;
        }
    }

    /// <summary>The slot's stack again from its grid.</summary>
    public void updateItemStack()
    {
        if (this.grid != null)
        {
            this.itemStack = this.grid.GetItemStack()[this.slotIndex];
        }
    }

    /// <summary>Adds up to _count of the item when it is this stack's item, as far as the stack takes; _count becomes what was added.</summary>
    public bool AddToItemStack(ItemValue _itemValue, ref int _count)
    {
        if (_itemValue.type != this.itemStack.itemValue.type)
        {
            _count = 0;
            return false;
        }
        int max = ItemClass.GetForId(_itemValue.type).Stacknumber.Value;
        _count = Mathf.Min(_count, max - this.itemStack.count);
        if (_count <= 0)
        {
            _count = 0;
            return false;
        }
        this.itemStack.count += _count;
        return true;
    }

    /// <summary>Takes _count from the stack; an emptied item object goes away and leaves the pointer.</summary>
    public void DecItemStack(int _count)
    {
        this.itemStack.count -= _count;
        if (this.itemStack.count > 0)
        {
            return;
        }
        this.itemStack = ItemStack.Empty.Clone();
        this.release();
    }

    /// <summary>The held stack drops into the world before the player.</summary>
    public void DropInWorld()
    {
        EntityPlayerLocal player = this.GetComponentInParent<LocalPlayerUI>().entityPlayer;
        if (player != null && !this.itemStack.IsEmpty())
        {
            GameManager.Instance.ItemDropServer(this.itemStack.Clone(), player.GetDropPosition(), Vector3.zero, player.entityId, 60f, false);
        }
        this.itemStack = ItemStack.Empty.Clone();
        this.release();
    }

    private void release()
    {
        LocalPlayerUI ui = this.GetComponentInParent<LocalPlayerUI>();
        if (ui != null && ui.nguiDragAndDropItemRoot != null && ui.nguiDragAndDropItemRoot.item == this)
        {
            ui.nguiDragAndDropItemRoot.item = null;
            NGuiInvGrid.EnableSlotColliders(ui.nguiDragAndDropItemRoot, true);
        }
        Object.Destroy(this.gameObject);
    }

    protected void OnClick()
    {
        LocalPlayerUI ui = this.GetComponentInParent<LocalPlayerUI>();
        NGuiDragAndDropItemRoot root = ui.nguiDragAndDropItemRoot;
        if (root.item != null || this.grid == null)
        {
            return;
        }
        this.grid.OnItemRemoved(this.slotIndex);
        this.grid = null;
        this.transform.SetParent(root.transform, false);
        root.item = this;
        NGuiInvGrid.EnableSlotColliders(root, false);
    }
}
