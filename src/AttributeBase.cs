using UnityEngine;

/// <summary>
/// A stat of a quality item or part (items.xml "AttributeX" = "min,max"): its value grows with the
/// item's quality, from min at none to max at the best (600).
/// </summary>
public class AttributeBase
{
	public const int MaxQuality = 600;

	public string Name = string.Empty;

	public float MinValue;

	public float MaxValue;

	public float GetValue(ItemValue _itemValue)
	{
		return Mathf.Lerp(this.MinValue, this.MaxValue, (float)_itemValue.Quality / AttributeBase.MaxQuality);
	}

	/// <summary>"Name: value", the name in the stat-name colour the info window fills in.</summary>
	public string GetColoredInfoString(ItemValue _itemValue)
	{
		return string.Format("[$colorStatNames]{0}:[-] {1}", Localization.Get("Attribute" + this.Name, string.Empty), this.GetValue(_itemValue).ToCultureInvariantString("0.##"));
	}

	/// <summary>The item's value of the attribute _T at its quality, or _default when its item does not have it.</summary>
	public static float GetVal<T>(ItemValue _itemValue, float _default) where T : AttributeBase
	{
		ItemClass itemClass = ItemClass.GetForId(_itemValue.type);
		AttributeBase attribute = itemClass == null ? null : itemClass.Attributes.Find(_a => _a is T);
		return attribute != null ? attribute.GetValue(_itemValue) : _default;
	}
}
