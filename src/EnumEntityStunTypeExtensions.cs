/// <summary>
/// An entity may move only when its stun type is None.
/// </summary>
public static class EnumEntityStunTypeExtensions
{
    public static bool CanMove(this EnumEntityStunType type)
    {
        return type == EnumEntityStunType.None;
    }
}
