/// <summary>The kinds of marks on the world map and the compass.</summary>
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
