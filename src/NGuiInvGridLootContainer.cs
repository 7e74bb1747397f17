/// <summary>The loot container window's grid: the open container's slots; take-all moves them to the player.</summary>
public class NGuiInvGridLootContainer : NGuiInvGrid
{
    public string lootContainerName;

    public TileEntityLootContainer tileEntity;

    public void SetTileEntityLootContainer(string _lootContainerName, TileEntityLootContainer _te)
    {
        this.lootContainerName = _lootContainerName;
        this.tileEntity = _te;
        this.items = _te == null ? ItemStack.CreateArray(0) : _te.items;
    }

    /// <summary>Each stack moves into the player's backpack, then the toolbelt; what fits in neither stays.</summary>
    public void TakeAll()
    {
        EntityPlayerLocal player = this.GetComponentInParent<LocalPlayerUI>() != null ? this.GetComponentInParent<LocalPlayerUI>().entityPlayer : LocalPlayerUI.GetUIForPrimaryPlayer().entityPlayer;
        if (this.tileEntity == null || player == null)
        {
            return;
        }
        for (int i = 0; i < this.items.Length; i++)
        {
            if (!this.items[i].IsEmpty() && (player.bag.AddItem(this.items[i].Clone()) || player.inventory.AddItem(this.items[i].Clone())))
            {
                this.tileEntity.UpdateSlot(i, ItemStack.Empty.Clone());
            }
        }
        this.tileEntity.SetModified();
    }
}
