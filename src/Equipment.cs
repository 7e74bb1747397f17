/// <summary>
/// What a player wears: one item per body slot (XMLData.Item.EnumEquipmentSlot) and layer, four
/// layers to a slot.
/// </summary>
public class Equipment
{
	public const int LAYERS = 4;

	private readonly ItemValue[] slots = new ItemValue[(int)XMLData.Item.EnumEquipmentSlot.Count * Equipment.LAYERS];

	public static int GetSlotIndex(int _slot, int _layer)
	{
		return _slot * Equipment.LAYERS + _layer;
	}

	public ItemValue GetSlotItem(int _idx)
	{
		return this.slots[_idx] ?? ItemValue.None;
	}

	/// <summary>Puts the item at the index; true when that changed what is worn there.</summary>
	public bool SetSlotItem(int _idx, ItemValue _item, bool _isLocal)
	{
		bool changed = this.GetSlotItem(_idx).type != _item.type;
		this.slots[_idx] = _item;
		return changed;
	}

	/// <summary>
	/// The percent of damage from the source that the item absorbs: its "Armor" property for the
	/// source (such as ArmorFire), lowered by its wear when asked.
	/// </summary>
	public static float CalcAbsorbtion(ItemValue _item, EnumDamageSourceType _source, EnumArmorDamageModifier _modifier)
	{
		string value;
		ItemClass itemClass = _item.ItemClass;
		if (itemClass == null || !itemClass.Properties.Values.TryGetValue("Armor" + _source, out value))
		{
			return 0f;
		}
		float armor = Utils.ParseFloat(value);
		if (_modifier == EnumArmorDamageModifier.ItemDegradation && _item.MaxUseTimes > 0)
		{
			armor *= (float)(_item.MaxUseTimes - _item.UseTimes) / _item.MaxUseTimes;
		}
		return armor;
	}

	public static EnumDamageSourceType GetDamageSourceFromArmorType(EnumArmorTypes _armorType)
	{
		switch (_armorType)
		{
			case EnumArmorTypes.Concussive:
				return EnumDamageSourceType.Melee;
			case EnumArmorTypes.Puncture:
				return EnumDamageSourceType.Bullet;
			case EnumArmorTypes.Radiation:
				return EnumDamageSourceType.Radiation;
			case EnumArmorTypes.Fire:
				return EnumDamageSourceType.Fire;
			default:
				return EnumDamageSourceType.Electrical;
		}
	}
}
