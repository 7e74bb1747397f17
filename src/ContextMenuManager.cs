using System;
using UnityEngine;

/// <summary>Opens the context menu levels for an item stack the player chose in the UI.</summary>
public class ContextMenuManager : MonoBehaviour
{
    private ItemStack itemStack = ItemStack.Empty.Clone();

    public ItemStack GetItemStack()
    {
        return this.itemStack;
    }

    public ItemClass GetItem()
    {
        return ItemClass.GetForId(this.itemStack.itemValue.type);
    }

    /// <summary>Opens a level of the type for the stack, with its entries.</summary>
    public ContextMenuLevel Open(Type _levelType, ItemStack _itemStack)
    {
        this.itemStack = _itemStack;
        GameObject go = new GameObject(_levelType.Name);
        go.transform.SetParent(this.transform, false);
        ContextMenuLevel level = (ContextMenuLevel)go.AddComponent(_levelType);
        level.playerUI = this.GetComponentInParent<LocalPlayerUI>();
        level.contextMenuManager = this;
        level.Show();
        return level;
    }
}
