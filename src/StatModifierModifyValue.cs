/// <summary>Adds its value to the stat once.</summary>
public class StatModifierModifyValue : StatModifier
{
	public StatModifierModifyValue(Stat _stat, float _value) : base(EnumStatModifierClassId.StatModifierModifyValue, _stat, _value)
	{
	}
}
