/// <summary>Multiplies the changes to the stat by its value.</summary>
public class StatModifierMulValue : StatModifier
{
	public StatModifierMulValue(Stat _stat, float _value) : base(EnumStatModifierClassId.StatModifierMulValue, _stat, _value)
	{
	}
}
