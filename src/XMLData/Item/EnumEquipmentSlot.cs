namespace XMLData.Item
{
    /// <summary>The body part an item is worn on; Count means it is not worn.</summary>
    public enum EnumEquipmentSlot
    {
        Head,
        Eyes,
        Face,
        Chest,
        Hands,
        Legs,
        Feet,
        Count
    }
}
