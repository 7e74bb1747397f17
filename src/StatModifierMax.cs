/// <summary>Sets the stat's maximum to its value.</summary>
public class StatModifierMax : StatModifier
{
	public StatModifierMax(Stat _stat, float _value) : base(EnumStatModifierClassId.StatModifierMax, _stat, _value)
	{
	}
}
