/// <summary>
/// What decoration a chunk column still takes while a generated world is decorated.
/// </summary>
public enum EnumDecoAllowed : byte
{
    Everything,
    OnlySloped,
    TooSteep,
    NoBigOnlySmall,
    NoBigNoSmall,
    NoStreetDeco,
    Nothing
}
