/// <summary>
/// The character window's defence texts: what one worn item gives (its armour lowered by its
/// wear), or what the player's worn items give together; armour is raised by the ArmorDefense skill.
/// </summary>
public class XUiM_PlayerDefense : XUiModel
{
	/// <summary>
	/// Gives the item's absorption for the damage source of the armour type, lowered by its wear,
	/// then raised by the ArmorDefense skill of the UI's own player rather than of any wearer.
	/// </summary>
	public static string GetConcussive(ItemValue _item, XUi _xui)
	{
		return XUiM_PlayerDefense.armorText(XUiM_PlayerDefense.armor(_item, EnumArmorTypes.Concussive), _xui.playerUI.entityPlayer);
	}

	public static string GetPuncture(ItemValue _item, XUi _xui)
	{
		return XUiM_PlayerDefense.armorText(XUiM_PlayerDefense.armor(_item, EnumArmorTypes.Puncture), _xui.playerUI.entityPlayer);
	}

	public static string GetRadiation(ItemValue _item, XUi _xui)
	{
		return XUiM_PlayerDefense.armorText(XUiM_PlayerDefense.armor(_item, EnumArmorTypes.Radiation), _xui.playerUI.entityPlayer);
	}

	public static string GetFireproof(ItemValue _item, XUi _xui)
	{
		return XUiM_PlayerDefense.armorText(XUiM_PlayerDefense.armor(_item, EnumArmorTypes.Fire), _xui.playerUI.entityPlayer);
	}

	public static string GetElectrical(ItemValue _item, XUi _xui)
	{
		return XUiM_PlayerDefense.armorText(XUiM_PlayerDefense.armor(_item, EnumArmorTypes.Electrical), _xui.playerUI.entityPlayer);
	}

	/// <summary>
	/// WaterProof is read as a fraction and is not changed by skills: 0.25 gives "25%".
	/// </summary>
	public static string GetWaterproof(ItemValue _item)
	{
		return (_item.ItemClass.WaterProof * 100f).ToString("0") + "%";
	}

	/// <summary>
	/// The "0.#" format keeps at most one decimal: 12.34 gives "12.3", and 12 gives "12".
	/// </summary>
	public static string GetInsulation(ItemValue _item)
	{
		return _item.ItemClass.Insulation.ToString("0.#");
	}

	public static string GetWeight(ItemValue _item)
	{
		return XUiM_PlayerDefense.weight(_item).ToString("0.#");
	}

	/// <summary>
	/// The armour of all worn items is summed first, and the skill is applied once to that sum:
	/// items of 10 and 15 give 25 before the skill.
	/// </summary>
	public static string GetConcussive(EntityPlayer _player)
	{
		return XUiM_PlayerDefense.armorText(XUiM_PlayerDefense.worn(_player, _i => XUiM_PlayerDefense.armor(_i, EnumArmorTypes.Concussive)), _player);
	}

	public static string GetPuncture(EntityPlayer _player)
	{
		return XUiM_PlayerDefense.armorText(XUiM_PlayerDefense.worn(_player, _i => XUiM_PlayerDefense.armor(_i, EnumArmorTypes.Puncture)), _player);
	}

	public static string GetRadiation(EntityPlayer _player)
	{
		return XUiM_PlayerDefense.armorText(XUiM_PlayerDefense.worn(_player, _i => XUiM_PlayerDefense.armor(_i, EnumArmorTypes.Radiation)), _player);
	}

	public static string GetFireproof(EntityPlayer _player)
	{
		return XUiM_PlayerDefense.armorText(XUiM_PlayerDefense.worn(_player, _i => XUiM_PlayerDefense.armor(_i, EnumArmorTypes.Fire)), _player);
	}

	public static string GetElectrical(EntityPlayer _player)
	{
		return XUiM_PlayerDefense.armorText(XUiM_PlayerDefense.worn(_player, _i => XUiM_PlayerDefense.armor(_i, EnumArmorTypes.Electrical)), _player);
	}

	/// <summary>
	/// Worn fractions add up: two items of 0.25 give "50%".
	/// </summary>
	public static string GetWaterproof(EntityPlayer _player)
	{
		return (XUiM_PlayerDefense.worn(_player, _i => _i.ItemClass.WaterProof) * 100f).ToString("0") + "%";
	}

	public static string GetInsulation(EntityPlayer _player)
	{
		return XUiM_PlayerDefense.worn(_player, _i => _i.ItemClass.Insulation).ToString("0.#");
	}

	public static string GetWeight(EntityPlayer _player)
	{
		return XUiM_PlayerDefense.worn(_player, XUiM_PlayerDefense.weight).ToString("0.#");
	}

	private static float armor(ItemValue _item, EnumArmorTypes _type)
	{
		// With the ItemDegradation modifier, the result is lowered by the item's wear.
		return Equipment.CalcAbsorbtion(_item, Equipment.GetDamageSourceFromArmorType(_type), EnumArmorDamageModifier.ItemDegradation);
	}

	/// <summary>The item's "Weight" property, 0 without one.</summary>
	private static float weight(ItemValue _item)
	{
		string value;
		// An item without a "Weight" property counts as 0 toward the worn total.
		return _item.ItemClass.Properties.Values.TryGetValue("Weight", out value) ? Utils.ParseFloat(value) : 0f;
	}

	private static string armorText(float _armor, EntityPlayer _player)
	{
		// ModifyValue changes _armor in place, and the result is then rounded to a whole percent:
		// 24.6 shows as "25%".
		_player.Skills.ModifyValue(Skill.Effects.ArmorDefense, ref _armor, null);
		return _armor.ToString("0") + "%";
	}

	/// <summary>The sum of the value over the items the player wears.</summary>
	private static float worn(EntityPlayer _player, System.Func<ItemValue, float> _value)
	{
		float sum = 0f;
		// Visits every layer of every equipment slot as one flat index, EnumEquipmentSlot.Count
		// times Equipment.LAYERS in all.
		for (int i = 0; i < (int)XMLData.Item.EnumEquipmentSlot.Count * Equipment.LAYERS; i++)
		{
			ItemValue item = _player.equipment.GetSlotItem(i);
			// Empty slots are skipped, so _value is only called on real items.
			if (!item.IsEmpty())
			{
				sum += _value(item);
			}
		}
		return sum;
	}
}
