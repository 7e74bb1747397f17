/// <summary>Adds its value to the stat every Frequency seconds.</summary>
public class StatModifierValueOT : StatModifier
{
	public float Frequency;

	public StatModifierValueOT(Stat _stat, float _value, float _frequency) : base(EnumStatModifierClassId.StatModifierValueOT, _stat, _value)
	{
		this.Frequency = _frequency;
	}
}
