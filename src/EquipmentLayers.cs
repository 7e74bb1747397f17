/// <summary>The layers a body slot is worn in, from the skin out (Equipment.LAYERS of them).</summary>
public enum EquipmentLayers
{
	Base,
	Clothes,
	Armor,
	Outer
}
