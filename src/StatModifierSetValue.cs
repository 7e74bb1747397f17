/// <summary>Sets the stat to its value.</summary>
public class StatModifierSetValue : StatModifier
{
	public StatModifierSetValue(Stat _stat, float _value) : base(EnumStatModifierClassId.StatModifierSetValue, _stat, _value)
	{
	}
}
