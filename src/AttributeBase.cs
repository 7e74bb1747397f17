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
}
