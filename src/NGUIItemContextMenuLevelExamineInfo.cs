/*
 * Shows the selected item's info text as a single text entry, under a header naming the item with
 * its quality.
 */
using System.Collections.Generic;

public class NGUIItemContextMenuLevelExamineInfo : ContextMenuLevel
{
    protected override string GetHeaderText()
    {
        return GetItemName(contextMenuManager.GetItemStack().itemValue.type, contextMenuManager.GetItemStack().itemValue.Quality);
    }

    protected override List<ContextMenuLevel.ContextMenuItemData> GetMenuItems()
    {
        List<ContextMenuLevel.ContextMenuItemData> list = new List<ContextMenuLevel.ContextMenuItemData>();

        string itemInfo = contextMenuManager.GetItem().GetItemInfo();
        // One trailing newline is trimmed so the entry does not end on a blank line; only one is
        // removed, so text ending in two newlines keeps one.
        if (itemInfo.EndsWith("\n"))
        {
            itemInfo = itemInfo.Substring(0, itemInfo.Length - 1);
        }
        list.Add(new ContextMenuLevel.ContextMenuItemData(typeof(NGUIContextMenuItemText), new ContextMenuItemMetaData(itemInfo)));

        return list;
    }

    protected override bool IgnoreItemSizeMaxLimits()
    {
        return true;
    }

    protected override int GetMenuHeaderExtraWidth()
    {
        return 50;
    }

    protected override int GetMenuItemExtraWidth()
    {
        return 20;
    }
}
