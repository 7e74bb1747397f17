using System.Collections.Generic;

/// <summary>The creative menu's grid: every block and item to take, those hidden from players only when asked.</summary>
public class NGuiInvGridCreativeMenu : NGuiInvGrid
{
    public ItemStack[] GetAllBlocks(bool _bShowUserHidden)
    {
        return this.getAll(true, _bShowUserHidden);
    }

    public ItemStack[] GetAllItems(bool _bShowUserHidden)
    {
        return this.getAll(false, _bShowUserHidden);
    }

    /// <summary>The grid shows these stacks.</summary>
    public void SetContent(ItemStack[] _stacks, bool _bResetPage)
    {
        this.items = _stacks;
    }

    private ItemStack[] getAll(bool _bBlocks, bool _bShowUserHidden)
    {
        List<ItemStack> stacks = new List<ItemStack>();
        foreach (ItemClass itemClass in ItemClass.list)
        {
            if (itemClass != null && itemClass.IsBlock() == _bBlocks && (_bShowUserHidden || itemClass.CreativeMode == string.Empty))
            {
                stacks.Add(new ItemStack(new ItemValue(itemClass.Id), 1));
            }
        }
        return stacks.ToArray();
    }
}
