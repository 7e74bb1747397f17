/*
 * Builds the load submenu for the selected gun. It reads magazine names from the gun's first
 * ItemActionAttack and from its first ItemActionRanged, then merges the bag and toolbelt stacks.
 * From those stacks it collects the distinct type ids of ammo-group items that have no melee,
 * ranged or launcher action and whose name occurs within one of the attack names. Each ranged name
 * then becomes a matched entry if a collected id has exactly that name, or an entry flagged false
 * otherwise. Matched entries come first, and both groups are sorted by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class NGUIItemContextMenuLevelLoad : ContextMenuLevel
{
    protected override List<ContextMenuLevel.ContextMenuItemData> GetMenuItems()
    {
        EntityPlayerLocal entityPlayer = playerUI.entityPlayer;
        ItemClass itemClass = ItemClass.GetForId(contextMenuManager.GetItemStack().itemValue.type);

        // Get a list of magazine items the gun can use
        string[] magazineItems = new string[0];
        // magazineItems stays empty when no action is an ItemActionAttack, and then no inventory
        // stack can be collected below.
        for (int i = 0; i < itemClass.Actions.Length; ++i)
        {
            if (itemClass.Actions[i] is ItemActionAttack)
            {
                magazineItems = ((ItemActionAttack)itemClass.Actions[i]).MagazineItemNames;
                break;
            }
        }

        // Combine inventory and bag item stacks into 1 list
        ItemStack[] bagStacks = entityPlayer.bag.invGrid.GetItemStack();
        ItemStack[] toolbeltStacks = new ItemStack[Inventory.PUBLIC_SLOTS];
        for (int i = 0; i < toolbeltStacks.Length; ++i)
        {
            toolbeltStacks[i] = entityPlayer.inventory.GetItem(i);
        }
        ItemStack[] allItemStacks = new ItemStack[bagStacks.Length + toolbeltStacks.Length];
        System.Array.Copy(bagStacks, allItemStacks, bagStacks.Length);
        System.Array.Copy(toolbeltStacks, 0, allItemStacks, bagStacks.Length, toolbeltStacks.Length);

        // See if there are any magazine items in the player's inventory/bag
        string[] ammoItems = new string[0];
        // ammoItems decides the menu rows, while magazineItems only filters inventory stacks; the
        // two arrays come from separate action lookups.
        for (int i = 0; i < itemClass.Actions.Length; ++i)
        {
            if (itemClass.Actions[i] is ItemActionRanged)
            {
                ammoItems = ((ItemActionRanged)itemClass.Actions[i]).MagazineItemNames;
                break;
            }
        }
        List<int> inventoryAmmo = new List<int>();
        for (int i = 0; i < allItemStacks.Length; ++i)
        {
            if (allItemStacks[i] == null || allItemStacks[i].IsEmpty())
            {
                continue;
            }
            ItemClass iClass = ItemClass.GetForId(allItemStacks[i].itemValue.type);
            // Only the first group containing "Ammo" is examined, because the break after it
            // leaves the group loop whether or not the stack was added.
            for (int j = 0; j < iClass.Groups.Length; ++j)
            {
                if (iClass.Groups[j].Contains("Ammo"))
                {
                    bool hasNoWeaponAction = true;
                    for (int k = 0; k < iClass.Actions.Length; ++k)
                    {
                        if (iClass.Actions[k] is ItemActionMelee || iClass.Actions[k] is ItemActionRanged || iClass.Actions[k] is ItemActionLauncher)
                        {
                            hasNoWeaponAction = false;
                            break;
                        }
                    }
                    if (hasNoWeaponAction)
                    {
                        // The Contains check keeps one id per item type, so several stacks of the
                        // same ammo give a single entry.
                        if (!inventoryAmmo.Contains(allItemStacks[i].itemValue.type))
                        {
                            for (int k = 0; k < magazineItems.Length; ++k)
                            {
                                // This is a substring test against the magazine name. An item name
                                // that is part of a longer magazine name passes here, while the
                                // row check later needs exact equality.
                                if (magazineItems[k].Contains(ItemClass.GetForId(allItemStacks[i].itemValue.type).Name))
                                {
                                    inventoryAmmo.Add(allItemStacks[i].itemValue.type);
                                    break;
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }

        // Generate a list of the types of magazines the gun holds found in the player's inventory and bag
        List<ContextMenuLevel.ContextMenuItemData> inventoryMagazines = new List<ContextMenuLevel.ContextMenuItemData>();

        // Generate a list of the types of magazines the gun holds NOT found in the player's inventory and bag
        List<ContextMenuLevel.ContextMenuItemData> unavailableMagazines = new List<ContextMenuLevel.ContextMenuItemData>();

        // For example, ranged names [A, B] with only A's id collected give row A matched and row B
        // flagged false, before sorting.
        for (int i = 0; i < ammoItems.Length; ++i)
        {
            bool found = false;
            for (int j = 0; j < inventoryAmmo.Count; ++j)
            {
                if (ammoItems[i].Equals(ItemClass.GetForId(inventoryAmmo[j]).Name))
                {
                    // The metadata holds the plain int type id, which the sort delegates cast back
                    // with (int).
                    inventoryMagazines.Add(new ContextMenuLevel.ContextMenuItemData(typeof(NGUIContextMenuItemLoad), new ContextMenuItemMetaData(inventoryAmmo[j], true)));
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                // Each ranged magazine name yields exactly one row, either matched or flagged
                // false, because the inner loop breaks on the first match.
                unavailableMagazines.Add(new ContextMenuLevel.ContextMenuItemData(typeof(NGUIContextMenuItemLoad), new ContextMenuItemMetaData(ItemClass.GetItemClass(ammoItems[i]).Id, false)));
            }
        }

        inventoryMagazines.Sort(delegate(ContextMenuLevel.ContextMenuItemData a, ContextMenuLevel.ContextMenuItemData b)
        { return ItemClass.GetForId((int)a.metaData.metaData1).Name.CompareTo(ItemClass.GetForId((int)b.metaData.metaData1).Name); });

        unavailableMagazines.Sort(delegate(ContextMenuLevel.ContextMenuItemData a, ContextMenuLevel.ContextMenuItemData b)
        { return ItemClass.GetForId((int)a.metaData.metaData1).Name.CompareTo(ItemClass.GetForId((int)b.metaData.metaData1).Name); });

        // List the inventory magazines first
        List<ContextMenuLevel.ContextMenuItemData> menuItems = new List<ContextMenuLevel.ContextMenuItemData>();
        menuItems.AddRange(inventoryMagazines);
        menuItems.AddRange(unavailableMagazines);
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
        return 18;
    }
}
