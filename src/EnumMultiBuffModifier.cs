/// <summary>
/// The player stat a buff modifier changes; Count marks "no stat".
/// </summary>
public enum EnumMultiBuffModifier
{
    Stamina,
    Health,
    Sickness,
    Gassiness,
    SpeedModifier,
    Wellness,
    CoreTemp,
    Food,
    Water,
    Count
}
