/// <summary>
/// A value of an item that its actions read, named after the attribute class without "Attribute"
/// (AttributeBlockDamage: the item's BlockDamage property).
/// </summary>
public abstract class AttributeBase
{
    /// <summary>The item's value of the attribute _T, or _default when its item does not have it.</summary>
    public static float GetVal<T>(ItemValue _itemValue, float _default) where T : AttributeBase
    {
        ItemClass itemClass = ItemClass.GetForId(_itemValue.type);
        string name = typeof(T).Name.Substring("Attribute".Length);
        return itemClass != null && itemClass.Properties.Contains(name) ? itemClass.Properties.GetFloat(name) : _default;
    }
}
