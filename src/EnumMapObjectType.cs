/// <summary>The kinds of marker on the players' maps and compass.</summary>
public enum EnumMapObjectType
{
    SleepingBag,
    Entity,
    MapMarker,
    Backpack
}
