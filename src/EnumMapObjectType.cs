/// <summary>The kinds of things shown on the map and the compass.</summary>
public enum EnumMapObjectType
{
	SleepingBag,
	Entity,
	MapMarker,
	MapQuickMarker,
	Backpack,
	Quest,
	TreasureChest,
	VendingMachine,
	SupplyDrop
}
