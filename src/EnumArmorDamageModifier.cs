/// <summary>What lowers the protection of an item worn: nothing, or its wear.</summary>
public enum EnumArmorDamageModifier
{
	None,
	ItemDegradation
}
