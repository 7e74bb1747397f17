/// <summary>The kind of a stat modifier.</summary>
public enum EnumStatModifierClassId
{
	StatModifierValueOT,
	StatModifierSetValue,
	StatModifierModifyValue,
	StatModifierMulValue,
	StatModifierMax
}
