/// <summary>The kinds of tile entity; each is made by the class named TileEntity plus its name.</summary>
public enum TileEntityType : byte
{
    Campfire,
    GoreBlock,
    LootContainer,
    SecureDoor,
    SecureLootContainer,
    Trader,
    VendingMachine,
    Forge,
    Powered,
    PoweredTrigger,
    PoweredRangedTrap,
    Sign
}
