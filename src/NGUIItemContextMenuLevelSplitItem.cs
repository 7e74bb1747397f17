/*
 * Configures the split count input. The count ranges from 1 to the stack count minus one and
 * starts at half that maximum rounded up. The menu shows a count input followed by a split entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class NGUIItemContextMenuLevelSplitItem : NGUIItemContextMenuLevelCountInput
{
    public override bool IsInputDisabled()
    {
        // Stacks under two cannot be split, since the maximum would fall below the minimum of 1.
        return (contextMenuManager.GetItemStack().count < 2);
    }

    public override int GetStartInputCount()
    {
        // For example, a stack of 10 gives a maximum of 9 and a start of ceil(4.5) = 5.
        return Mathf.CeilToInt((float)GetMaxInputCount() / 2);
    }

    public override int GetMinInputCount()
    {
        return 1;
    }

    public override int GetMaxInputCount()
    {
        return (contextMenuManager.GetItemStack().count - 1);
    }

    protected override List<ContextMenuLevel.ContextMenuItemData> GetMenuItems()
    {
        List<ContextMenuLevel.ContextMenuItemData> list = new List<ContextMenuLevel.ContextMenuItemData>();
        list.Add(new ContextMenuLevel.ContextMenuItemData(typeof(NGUIContextMenuItemCountInput), new ContextMenuItemMetaData(contextMenuManager.GetItemStack().count)));
        list.Add(new ContextMenuLevel.ContextMenuItemData(typeof(NGUIContextMenuItemSplit)));
        return list;
    }

    protected override bool UseHeader()
    {
        return false;
    }

    protected override bool IgnoreItemSizeMaxLimits()
    {
        return true;
    }

    protected override int GetMenuItemExtraWidth()
    {
        return -18;
    }
}
