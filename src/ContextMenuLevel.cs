using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level of the item context menu: its header and its entries, each an entry object of the entry's
/// type with the value it stands for. The kinds of level decide the entries, the header and the widths.
/// </summary>
public abstract class ContextMenuLevel : MonoBehaviour
{
    public LocalPlayerUI playerUI;

    public ContextMenuManager contextMenuManager;

    public string HeaderText;

    public List<ContextMenuLevel.ContextMenuItemData> MenuItems = new List<ContextMenuLevel.ContextMenuItemData>();

    public class ContextMenuItemData
    {
        public Type type;

        public ContextMenuItemMetaData metaData;

        public ContextMenuItemData(Type _type, ContextMenuItemMetaData _metaData = null)
        {
            this.type = _type;
            this.metaData = _metaData;
        }
    }

    /// <summary>Builds the level: the header when it has one, then an entry object for each entry.</summary>
    public void Show()
    {
        this.HeaderText = this.UseHeader() ? this.GetHeaderText() : null;
        this.MenuItems = this.GetMenuItems();
        foreach (ContextMenuLevel.ContextMenuItemData data in this.MenuItems)
        {
            GameObject go = new GameObject(data.type.Name);
            go.transform.SetParent(this.transform, false);
            ((NGUIContextMenuItem)go.AddComponent(data.type)).metaData = data.metaData;
        }
    }

    protected abstract List<ContextMenuLevel.ContextMenuItemData> GetMenuItems();

    protected virtual bool UseHeader()
    {
        return true;
    }

    protected virtual string GetHeaderText()
    {
        return this.GetItemName(this.contextMenuManager.GetItemStack().itemValue.type, 0);
    }

    protected virtual bool IgnoreItemSizeMaxLimits()
    {
        return false;
    }

    protected virtual bool IgnoreItemSizeMinLimits()
    {
        return false;
    }

    protected virtual int GetMenuItemExtraWidth()
    {
        return 0;
    }

    protected virtual int GetMenuHeaderExtraWidth()
    {
        return 0;
    }

    /// <summary>The item's name, with its quality when it has one.</summary>
    protected string GetItemName(int _type, int _quality)
    {
        string name = ItemClass.GetForId(_type).GetItemName();
        return _quality > 0 ? name + " (" + _quality + ")" : name;
    }
}
