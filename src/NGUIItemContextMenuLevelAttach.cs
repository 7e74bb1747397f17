/*
 * Builds the attach submenu for the selected weapon item. It gathers the bag grid and toolbelt
 * stacks into one array and keeps the stacks whose item name matches one of the weapon's
 * attachment names. It then emits one entry per matching stack, and for each attachment name with
 * no match it emits an entry built from a fresh item value with its flag set false. Matched
 * entries come first, each group is sorted by item name, and the level shows no header and ignores
 * both size limits.
 */
using System.Collections.Generic;

public class NGUIItemContextMenuLevelAttach : ContextMenuLevel
{
    protected override List<ContextMenuLevel.ContextMenuItemData> GetMenuItems()
    {
        EntityPlayerLocal entityPlayer = playerUI.entityPlayer;
        ItemValue itemValue = contextMenuManager.GetItemStack().itemValue;
        ItemClass itemClass = ItemClass.GetForId(itemValue.type);

        // Combine inventory and bag item stacks into 1 list
        ItemStack[] bagStacks = entityPlayer.bag.invGrid.GetItemStack();
        // The toolbelt is read slot by slot up to Inventory.PUBLIC_SLOTS so it can be appended
        // after the bag stacks in one array.
        ItemStack[] toolbeltStacks = new ItemStack[Inventory.PUBLIC_SLOTS];
        for (int i = 0; i < toolbeltStacks.Length; ++i)
        {
            toolbeltStacks[i] = entityPlayer.inventory.GetItem(i);
        }
        ItemStack[] allItemStacks = new ItemStack[bagStacks.Length + toolbeltStacks.Length];
        System.Array.Copy(bagStacks, allItemStacks, bagStacks.Length);
        System.Array.Copy(toolbeltStacks, 0, allItemStacks, bagStacks.Length, toolbeltStacks.Length);

        // See if there are any attachment items in the player's inventory/bag
        List<ItemValue> inventoryAttachments = new List<ItemValue>();
        for (int i = 0; i < allItemStacks.Length; ++i)
        {
            // Null and empty slots are skipped, so ItemClass lookups only run on real items.
            if (allItemStacks[i] == null || allItemStacks[i].IsEmpty())
            {
                continue;
            }
            ItemClass iClass = ItemClass.GetForId(allItemStacks[i].itemValue.type);
            // A stack is taken once, even when the gun lists its attachment name twice.
            for (int j = 0; j < itemClass.Attachments.Length; ++j)
            {
                if (iClass.Name.Equals(itemClass.Attachments[j]))
                {
                    inventoryAttachments.Add(allItemStacks[i].itemValue);
                    break;
                }
            }
        }

        // Generate a list of the attachments found in the player's inventory and bag
        List<ContextMenuLevel.ContextMenuItemData> inventoryItems = new List<ContextMenuLevel.ContextMenuItemData>();

        // Generate a list of the attachments NOT found in the player's inventory and bag
        List<ContextMenuLevel.ContextMenuItemData> unavailableItems = new List<ContextMenuLevel.ContextMenuItemData>();

        for (int i = 0; i < itemClass.Attachments.Length; ++i)
        {
            bool found = false;
            // Stacks are matched by type id, so two stacks of the same scope give two matched
            // entries. A name listed twice by the weapon also repeats its matched entries.
            int id = ItemClass.GetItemClass(itemClass.Attachments[i]).Id;
            for (int j = 0; j < inventoryAttachments.Count; ++j)
            {
                if (inventoryAttachments[j].type == id)
                {
                    inventoryItems.Add(new ContextMenuLevel.ContextMenuItemData(typeof(NGUIContextMenuItemAttach), new ContextMenuItemMetaData(inventoryAttachments[j], true)));
                    found = true;
                }
            }
            if (!found)
            {
                unavailableItems.Add(new ContextMenuLevel.ContextMenuItemData(typeof(NGUIContextMenuItemAttach), new ContextMenuItemMetaData(new ItemValue(ItemClass.GetItemClass(itemClass.Attachments[i]).Id, false), false)));
            }
        }

        // Both sorts compare the item class names of the ItemValue held in metaData1. They only
        // order entries within each group; matched entries stay ahead of unmatched ones.
        inventoryItems.Sort(delegate(ContextMenuLevel.ContextMenuItemData a, ContextMenuLevel.ContextMenuItemData b)
        { return ItemClass.GetForId(((ItemValue)a.metaData.metaData1).type).Name.CompareTo(ItemClass.GetForId(((ItemValue)b.metaData.metaData1).type).Name); });

        unavailableItems.Sort(delegate(ContextMenuLevel.ContextMenuItemData a, ContextMenuLevel.ContextMenuItemData b)
        { return ItemClass.GetForId(((ItemValue)a.metaData.metaData1).type).Name.CompareTo(ItemClass.GetForId(((ItemValue)b.metaData.metaData1).type).Name); });

        List<ContextMenuLevel.ContextMenuItemData> menuItems = new List<ContextMenuLevel.ContextMenuItemData>();
        menuItems.AddRange(inventoryItems);
        menuItems.AddRange(unavailableItems);
        return menuItems;
    }

    protected override bool UseHeader()
    {
        return false;
    }

    protected override bool IgnoreItemSizeMaxLimits()
    {
        return true;
    }

    protected override bool IgnoreItemSizeMinLimits()
    {
        return true;
    }

    protected override int GetMenuItemExtraWidth()
    {
        // Extra width added to each menu item, the same 18 the load submenu uses.
        return 18;
    }
}
