/// <summary>
/// The operation of a buff modifier: rate, max, value, add, mul or over_time.
/// </summary>
public enum EnumMultiBuffModifierType
{
    SetTickRate,
    Max,
    SetValue,
    ModifyValue,
    MulValue,
    ValueOT
}
