/// <summary>
/// How a buff condition compares a counter with its value.
/// </summary>
public enum EnumMultiBuffClassConditionType
{
    Counter_Greater,
    Counter_GreaterOrEqual,
    Counter_Less,
    Counter_LessOrEqual,
    Counter_Equals
}
