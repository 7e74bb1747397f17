/// <summary>
/// A buff condition such as "c>=5": the counter, the comparison and the value.
/// </summary>
public class MultiBuffClassCondition
{
    public string Counter;

    public EnumMultiBuffClassConditionType ConditionType;

    public float Value;
}
