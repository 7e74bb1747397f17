/// <summary>The kinds of marker on the players' maps and compasses.</summary>
public enum EnumMapObjectType
{
    SleepingBag,
    Entity,
    MapMarker,
    MapQuickMarker,
    Backpack,
    Quest,
    TreasureChest,
    VendingMachine,
    SupplyDrop
}
