/// <summary>The body slots the character window shows, in the order of its equipment grid.</summary>
public enum EquipmentSlots
{
	Headgear,
	Eyewear,
	Face,
	Jacket,
	ChestArmor,
	Shirt,
	Hands,
	LegArmor,
	Legs,
	Feet,
	None
}
