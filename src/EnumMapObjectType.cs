/// <summary>The kinds of marker on the players' maps.</summary>
public enum EnumMapObjectType
{
    SleepingBag
}
