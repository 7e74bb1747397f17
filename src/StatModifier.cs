/// <summary>A change a buff makes to one stat, for the time of its timer.</summary>
public class StatModifier
{
	public Stat Stat;

	public BuffTimer Timer = BuffTimer.Null;

	public float Value;

	public readonly EnumStatModifierClassId ClassId;

	protected StatModifier(EnumStatModifierClassId _classId, Stat _stat, float _value)
	{
		this.ClassId = _classId;
		this.Stat = _stat;
		this.Value = _value;
	}
}
