/// <summary>The kinds of protection an item worn gives.</summary>
public enum EnumArmorTypes
{
	Concussive,
	Puncture,
	Radiation,
	Fire,
	Electrical
}
