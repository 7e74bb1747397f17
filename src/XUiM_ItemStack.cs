/*
 * Builds the tooltip stat lines for an item stack and packs them into pages of up to seven lines.
 * GetItemStats checks the item's class and actions in a fixed order and appends one formatted
 * string per stat to a shared list: sell value, durability, attack and destroy power, buffs,
 * noise, recipe and skill gains, food effects, repair, armor, insulation, block data, repair
 * sources, part or quality attributes, and skill progress. The helpers FormatString,
 * AttributeString and FormatItemActionStat produce or append the lines. A local flag set by the
 * attack branch later stops quality attributes from being listed.
 */
using System.Collections.Generic;
using System.Text;
using Audio;
using UniLinq;
using UnityEngine;


public class XUiM_ItemStack : XUiModel
{
	public XUiM_ItemStack()
	{
	}

	/// <summary>
	/// Returns page strings, not single stats; each page joins up to seven non-blank lines with
	/// line breaks.
	/// </summary>
	public static List<string> GetItemStats(ItemStack itemStack, XUi _xui)
	{
		// The player is read before any null checks and is used for damage values and skill
		// modifiers throughout.
		EntityPlayer entityPlayer = _xui.playerUI.entityPlayer;
		List<string> list = new List<string>();
		if (itemStack == null)
		{
			return list;
		}
		ItemClass forId = ItemClass.GetForId(itemStack.itemValue.type);
		if (forId == null)
		{
			return list;
		}
		int num2;
		// num is the economic bundle size and num2 the truncated sell value; block items read both
		// from Block.list at the item's type index. A value of 10 with a bundle of 5 shows the
		// bundle format with 10 and 5.
		int num = forId.EconomicBundleSize;
		if (forId.IsBlock())
		{
			num = Block.list[itemStack.itemValue.type].EconomicBundleSize;
			num2 = (int)Block.list[itemStack.itemValue.type].EconomicValue;
		}
		else
		{
			num = forId.EconomicBundleSize;
			num2 = (int)forId.EconomicValue;
		}
		if (num == 1)
		{
			list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatSellValue", string.Empty), num2));
		}
		else
		{
			list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatSellValue", string.Empty), string.Format(Localization.Get("xuiItemStatSellValueFromBundle", string.Empty), num2, num)));
		}
		// arg is the remaining durability fraction and stays 1 for items without a use limit; it
		// feeds DegradationModifier below. With max 100 and 25 used, arg is 0.75 and the line
		// shows "75/100".
		int maxUseTimes = itemStack.itemValue.MaxUseTimes;
		float arg = 1f;
		if (maxUseTimes > 0)
		{
			arg = ((float)maxUseTimes - (float)itemStack.itemValue.UseTimes) / (float)maxUseTimes;
			list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiDurability", string.Empty), string.Format("{0}/{1}", (arg * (float)maxUseTimes).ToCultureInvariantString(), maxUseTimes)));
		}
		bool flag = false;
		// Action slots 0 and 1 are searched in that order, so an attack action in slot 0 wins over
		// one in slot 1.
		if (forId.Actions[0] != null || forId.Actions[1] != null)
		{
			ItemActionAttack itemActionAttack = forId.Actions[0] as ItemActionAttack;
			if (itemActionAttack == null)
			{
				itemActionAttack = (forId.Actions[1] as ItemActionAttack);
			}
			if (itemActionAttack != null)
			{
				float num3 = 1f;
				// Difficulty multiplier: 0→2, 1→1.5, 2→1, 3→0.83, 4→0.66, 5→0.5; any other value
				// keeps 1. At difficulty 4, a base damage of 50 is shown as 33.
				int @int = GameStats.GetInt(EnumGameStats.Difficulty);
				switch (@int)
				{
				case 0:
					num3 = 2f;
					break;
				case 1:
					num3 = 1.5f;
					break;
				case 2:
					num3 = 1f;
					break;
				case 3:
					num3 = 0.83f;
					break;
				case 4:
					num3 = 0.66f;
					break;
				case 5:
					num3 = 0.5f;
					break;
				}
				// Marks the item as an attack item; the HasQuality attribute loop below then adds
				// no lines.
				flag = true;
				// Items that take quality from their weapon get no attack or destroy lines here,
				// only the buff and noise lines below.
				if (!forId.GetQualityFromWeapon)
				{
					// With magazines, the selected ammo index picks both the ray count and the
					// ammo class; a positive ray count multiplies the final value, e.g. 8 rays
					// turn 5 into 40.
					if (itemActionAttack.MagazineItemNames != null && itemActionAttack.MagazineItemNames.Length > 0)
					{
						float num4 = 1f;
						if (itemActionAttack.MagazineItemRayCount != null && itemActionAttack.MagazineItemRayCount[(int)itemStack.itemValue.SelectedAmmoTypeIndex] > 0)
						{
							num4 = itemActionAttack.MagazineItemRayCount[(int)itemStack.itemValue.SelectedAmmoTypeIndex];
						}
						ItemClass itemClass = ItemClass.GetItemClass(itemActionAttack.MagazineItemNames[(int)itemStack.itemValue.SelectedAmmoTypeIndex], false);
						if (itemClass != null)
						{
							ItemValue itemValue = new ItemValue(itemClass.Id, false);
							// The ammo copies the weapon's quality, and its damage is added to the
							// weapon's. By operator precedence only the ammo term is scaled by
							// difficulty: weapon 10 plus ammo 20 at difficulty 0 gives 10 + 40 =
							// 50 before degradation and rays.
							if (itemClass.GetQualityFromWeapon)
							{
								itemValue.Quality = itemStack.itemValue.Quality;
								list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatAttackPower", string.Empty), (ItemActionAttack.DegradationModifier((float)(itemActionAttack.GetDamageEntity(itemStack.itemValue, entityPlayer, null) + itemActionAttack.GetDamageEntity(itemValue, entityPlayer, itemStack.itemValue) * num3), arg) * num4).ToCultureInvariantString("0.##")));
								list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatDestroyPower", string.Empty), (ItemActionAttack.DegradationModifier((float)(itemActionAttack.GetDamageBlock(itemStack.itemValue, entityPlayer, null) + itemActionAttack.GetDamageBlock(itemValue, entityPlayer, itemStack.itemValue) * num3), arg) * num4).ToCultureInvariantString("0.##")));
							}
							else
							{
								// The ammo doesn't take the weapon's quality, so only the weapon's
								// own damage is shown, scaled by difficulty and degradation.
								list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatAttackPower", string.Empty), (ItemActionAttack.DegradationModifier(itemActionAttack.GetDamageEntity(itemStack.itemValue, entityPlayer, null) * num3, arg) * num4).ToCultureInvariantString("0.##")));
								list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatDestroyPower", string.Empty), (ItemActionAttack.DegradationModifier(itemActionAttack.GetDamageBlock(itemStack.itemValue, entityPlayer, null) * num3, arg) * num4).ToCultureInvariantString("0.##")));
							}
						}
						else
						{
							// No item class was found for the ammo name, so the weapon's own
							// damage is shown, as in the branch above.
							list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatAttackPower", string.Empty), (ItemActionAttack.DegradationModifier(itemActionAttack.GetDamageEntity(itemStack.itemValue, entityPlayer, null) * num3, arg) * num4).ToCultureInvariantString("0.##")));
							list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatDestroyPower", string.Empty), (ItemActionAttack.DegradationModifier(itemActionAttack.GetDamageBlock(itemStack.itemValue, entityPlayer, null) * num3, arg) * num4).ToCultureInvariantString("0.##")));
						}
					}
					else
					{
						// Without magazines there is no ray multiplier.
						list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatAttackPower", string.Empty), ItemActionAttack.DegradationModifier(itemActionAttack.GetDamageEntity(itemStack.itemValue, entityPlayer, null) * num3, arg).ToCultureInvariantString("0.##")));
						list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatDestroyPower", string.Empty), ItemActionAttack.DegradationModifier(itemActionAttack.GetDamageBlock(itemStack.itemValue, entityPlayer, null) * num3, arg).ToCultureInvariantString("0.##")));
					}
				}
				// Adds buff lines straight into list; the returned string is not used.
				XUiM_ItemStack.FormatItemActionStat(itemActionAttack, list);
				if (itemActionAttack != null && itemActionAttack is ItemActionRanged)
				{
					// The sound key is the last path segment of the start sound, e.g. "a/b/Shot"
					// becomes "shot", and the loop restores the casing of a matching audio key. If
					// several keys match it, the last one wins.
					string audioName = itemActionAttack.GetSoundStart().Substring(itemActionAttack.GetSoundStart().LastIndexOf('/') + 1).ToLower();
					Audio.Manager.audioData.Keys.ToList<string>().ForEach(delegate (string value)
					{
						if (value.ToLower() == audioName.ToLower())
						{
							audioName = value;
						}
					});
					double num5 = 0.0;
					if (Audio.Manager.audioData.ContainsKey(audioName) && Audio.Manager.audioData[audioName].noiseData != null)
					{
						num5 = Audio.Manager.audioData[audioName].noiseData.range;
					}
					// A missing entry or zero range adds no noise line; the range is shown with
					// the localized meter suffix.
					if (num5 > 0.0)
					{
						list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatNoise", string.Empty), string.Format("{0}{1}", num5.ToCultureInvariantString(), Localization.Get("xuiMeter", string.Empty))));
					}
				}
			}
			else
			{
				// For non-attack items, each recipe shows its localized name while still locked,
				// or the maximum text once unlocked. Each skill shows "+1" below its max level and
				// the maximum text at it.
				ItemActionLearnRecipe itemActionLearnRecipe = forId.Actions[0] as ItemActionLearnRecipe;
				if (itemActionLearnRecipe == null)
				{
					itemActionLearnRecipe = (forId.Actions[1] as ItemActionLearnRecipe);
				}
				if (itemActionLearnRecipe != null)
				{
					for (int i = 0; i < itemActionLearnRecipe.RecipesToLearn.Length; i++)
					{
						if (!XUiM_Recipes.GetRecipeIsUnlocked(_xui, itemActionLearnRecipe.RecipesToLearn[i]))
						{
							list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatRecipe", string.Empty), Localization.Get(itemActionLearnRecipe.RecipesToLearn[i], string.Empty)));
						}
						else
						{
							list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatRecipe", string.Empty), Localization.Get("xuiItemStatRecipeMaximum", string.Empty)));
						}
					}
					for (int j = 0; j < itemActionLearnRecipe.SkillsToGain.Length; j++)
					{
						Skill skillByName = entityPlayer.Skills.GetSkillByName(itemActionLearnRecipe.SkillsToGain[j]);
						if (skillByName != null)
						{
							if (skillByName.Level < skillByName.MaxLevel)
							{
								list.Add(XUiM_ItemStack.FormatString(Localization.Get(skillByName.TitleKey, string.Empty), "+1"));
							}
							else
							{
								list.Add(XUiM_ItemStack.FormatString(Localization.Get(skillByName.TitleKey, string.Empty), Localization.Get("xuiItemStatRecipeMaximum", string.Empty)));
							}
						}
					}
				}
				// Gain-skill items show "+1" for every skill the player has, with no max-level
				// check; unknown skill names are skipped.
				ItemActionGainSkill itemActionGainSkill = forId.Actions[0] as ItemActionGainSkill;
				if (itemActionGainSkill == null)
				{
					itemActionGainSkill = (forId.Actions[1] as ItemActionGainSkill);
				}
				if (itemActionGainSkill != null)
				{
					for (int k = 0; k < itemActionGainSkill.SkillsToGain.Length; k++)
					{
						Skill skillToGain = entityPlayer.Skills.GetSkillByName(itemActionGainSkill.SkillsToGain[k]);
						if (skillToGain != null)
						{
							list.Add(XUiM_ItemStack.FormatString(Localization.Get(skillToGain.TitleKey, string.Empty), "+1"));
						}
					}
				}
			}
		}
		// Eat and repair actions are only looked for in slot 1.
		if (forId.Actions[1] != null)
		{
			ItemActionEat itemActionEat = forId.Actions[1] as ItemActionEat;
			if (itemActionEat != null)
			{
				// Food stats are shown only for items without quality. Health gain passes through
				// the HealthGain skill modifier only when positive. Zero values become empty
				// strings, which pagination drops. Gas is negated, so a positive GainGas shows as
				// an oxygen loss.
				if (!forId.HasQuality)
				{
					float num6 = itemActionEat.GainHealth;
					if (num6 > 0f)
					{
						entityPlayer.Skills.ModifyValue(Skill.Effects.HealthGain, ref num6, itemStack.itemValue.type, false);
					}
					list.Add(XUiM_ItemStack.AttributeString(Localization.Get("xuiItemStatHPGain", string.Empty), (int)num6));
					list.Add(XUiM_ItemStack.AttributeString(Localization.Get("xuiItemStatStaminaGain", string.Empty), itemActionEat.GainStamina));
					list.Add(XUiM_ItemStack.AttributeString(Localization.Get("xuiItemStatFoodGain", string.Empty), itemActionEat.GainFood));
					list.Add(XUiM_ItemStack.AttributeString(Localization.Get("xuiItemStatWaterGain", string.Empty), itemActionEat.GainWater));
					list.Add(XUiM_ItemStack.AttributeString(Localization.Get("xuiItemStatOxygenGain", string.Empty), -itemActionEat.GainGas));
					list.Add(XUiM_ItemStack.AttributeString(Localization.Get("xuiItemStatWellnessGain", string.Empty), itemActionEat.GainWellness));
				}
				XUiM_ItemStack.FormatItemActionStat(itemActionEat, list);
			}
			ItemActionRepair itemActionRepair = forId.Actions[1] as ItemActionRepair;
			if (itemActionRepair != null)
			{
				list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatHealAmount", string.Empty), itemActionRepair.GetRepairAmount().ToCultureInvariantString()));
			}
		}
		// EquipSlot equal to Count means the item is not equipment. The loop covers enum values
		// 0–9, but only the five listed armor types compute absorption.
		if (forId.EquipSlot != XMLData.Item.EnumEquipmentSlot.Count)
		{
			for (int l = 0; l < 10; l++)
			{
				EnumArmorTypes enumArmorTypes = (EnumArmorTypes)l;
				switch (enumArmorTypes)
				{
				case EnumArmorTypes.Concussive:
				case EnumArmorTypes.Puncture:
				case EnumArmorTypes.Radiation:
				case EnumArmorTypes.Fire:
				case EnumArmorTypes.Electrical:
				{
					// Absorption is adjusted by the ArmorDefense skill effect before display; a
					// result of zero is skipped.
					float num7 = Equipment.CalcAbsorbtion(itemStack.itemValue, Equipment.GetDamageSourceFromArmorType((EnumArmorTypes)l), EnumArmorDamageModifier.ItemDegradation);
					entityPlayer.Skills.ModifyValue(Skill.Effects.ArmorDefense, ref num7, itemStack.itemValue.type, false);
					if (num7 != 0f)
					{
						// The localization key comes from the enum name, e.g.
						// "AttributeProtectionFire".
						list.Add(XUiM_ItemStack.FormatString(Localization.Get(string.Format("AttributeProtection{0}", (EnumArmorTypes)l), string.Empty), num7.ToCultureInvariantString("0.##") + "%"));
					}
					break;
				}
				}
			}
		}
		// Insulation is stored in Fahrenheit and converted with ToRelativeCelsius when the Celsius
		// option is set. Positive values get a "+", so 5 shows as "+5°F".
		if (forId.Insulation != 0f)
		{
			char c = 'F';
			float num8 = forId.Insulation;
			if (GamePrefs.GetBool(EnumGamePrefs.OptionsTempCelsius))
			{
				num8 = num8.ToRelativeCelsius();
				c = 'C';
			}
			list.Add(XUiM_ItemStack.FormatString(Localization.Get("autHeatMapInsulation", string.Empty), string.Format("{0}{1}°{2}", (num8 > 0f) ? "+" : string.Empty, num8.ToCultureInvariantString("0.#"), c)));
		}
		// The waterproof fraction is truncated to a whole percent: 0.35 shows as "35%".
		if (forId.WaterProof != 0f)
		{
			float num9 = forId.WaterProof;
			list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatWaterproof", string.Empty), string.Format("{0}%", (int)(num9 * 100f))));
		}
		// Burn time is shown as minutes and seconds separated by a colon.
		if (forId.FuelValue != null && forId.FuelValue.Value > 0)
		{
			list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatBurnTime", string.Empty), string.Format("{0}:{1}", forId.FuelValue.Value / 60, (forId.FuelValue.Value % 60f).ToCultureInvariantString())));
		}
		if (forId.lightValue != 0f)
		{
			list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatLighting", string.Empty), string.Format("{0}%", (int)(forId.lightValue * 100f))));
		}
		// Block stats: hardness is scaled by the block durability game stat, while stability and
		// mass are always added. The forge category is capitalized, e.g. "metal" becomes "Metal",
		// and weight is shown only when a forge category exists.
		if (forId.IsBlock())
		{
			Block block = Block.list[itemStack.itemValue.ToBlockValue().type];
			if (block.GetHardness() > 0f)
			{
				list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatStructuralDamage", string.Empty), (block.GetHardness() * GameStats.GetFloat(EnumGameStats.BlockDurabilityModifier)).ToCultureInvariantString()));
			}
			list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatStability", string.Empty), block.blockMaterial.StabilityGlue));
			list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatMass", string.Empty), block.blockMaterial.Mass.Value));
			if (block.FuelValue > 0)
			{
				list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatBurnTime", string.Empty), string.Format("{0}:{1}", block.FuelValue / 60, (block.FuelValue % 60f).ToCultureInvariantString())));
			}
			if (block.blockMaterial.ForgeCategory != null)
			{
				list.Add(XUiM_ItemStack.FormatString(Localization.Get("itemCraftFromTitle", string.Empty), string.Format("{0}{1}", block.blockMaterial.ForgeCategory.Substring(0, 1).ToUpper(), block.blockMaterial.ForgeCategory.Substring(1))));
				if (block.GetWeight() > 0)
				{
					list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemStatWeight", string.Empty), block.GetWeight()));
				}
			}
		}
		// Repair sources are listed only for items with durability; the label is plural when there
		// is more than one tool. Each tool name is followed by a space.
		if (maxUseTimes > 0 && forId.RepairTools != null && forId.RepairTools.Length > 0)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (forId.RepairTools.Length > 1)
			{
				stringBuilder.Append(Localization.Get("xuiRepairSources", string.Empty));
			}
			else
			{
				stringBuilder.Append(Localization.Get("xuiRepairSource", string.Empty));
			}
			for (int m = 0; m < forId.RepairTools.Length; m++)
			{
				stringBuilder.Append(string.Format("{0} ", Localization.Get(forId.RepairTools[m].Value, string.Empty)));
			}
			list.Add(stringBuilder.ToString());
		}
		if (forId.RepairAmount != null && forId.RepairAmount.Value > 0)
		{
			list.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiRepairAmount", string.Empty), forId.RepairAmount.Value.ToString()));
		}
		// Lists attributes from each non-empty part, skipping the damage, degradation, accuracy
		// and vehicle types. Values are read against the whole item's value. Falloff range needs
		// more than 5 to show; other attributes need at least 0.01.
		if (forId.HasParts)
		{
			for (int n = 0; n < itemStack.itemValue.Parts.Length; n++)
			{
				if (!itemStack.itemValue.Parts[n].IsEmpty())
				{
					if (itemStack.itemValue.Parts[n] != null)
					{
						if (ItemClass.GetForId(itemStack.itemValue.Parts[n].type).Attributes.Count > 0)
						{
							for (int num10 = 0; num10 < ItemClass.GetForId(itemStack.itemValue.Parts[n].type).Attributes.Count; num10++)
							{
								AttributeBase attributeBase = ItemClass.GetForId(itemStack.itemValue.Parts[n].type).Attributes[num10];
								if (!(attributeBase is AttributeDegradationMax) && !(attributeBase is AttributeEntityDamage) && !(attributeBase is AttributeBlockDamage) && !(attributeBase is AttributeDegradationRate) && !(attributeBase is AttributeAccuracy) && !(attributeBase is AttributeVehicleDamagePassedToPlayer) && !(attributeBase is AttributeVehicleSteering) && !(attributeBase is AttributeVehicleMaxSteeringAngle) && !(attributeBase is AttributeVehicleAcceleration) && !(attributeBase is AttributeVehicleBraking) && !(attributeBase is AttributeVehiclePlayerStaminaDrainRate) && !(attributeBase is AttributeVehicleMaxSpeed) && !(attributeBase is AttributeVehicleMetersPerLiter) && !(attributeBase is AttributeVehicleTraction) && !(attributeBase is AttributeVehicleDrag) && !(attributeBase is AttributeVehicleStartChance) && !(attributeBase is AttributeVehicleTankSize) && !(attributeBase is AttributeVehicleStartDelayInSeconds) && !(attributeBase is AttributeVehicleIdleSecondsPerLiter) && !(attributeBase is AttributeVehicleNoise) && !(attributeBase is AttributeVehicleAcceleration))
								{
									if (attributeBase is AttributeFalloffRange)
									{
										if (attributeBase.GetValue(itemStack.itemValue) > 5f)
										{
											list.Add(attributeBase.GetColoredInfoString(itemStack.itemValue));
										}
									}
									else if (attributeBase.GetValue(itemStack.itemValue) >= 0.01f)
									{
										list.Add(attributeBase.GetColoredInfoString(itemStack.itemValue));
									}
								}
							}
						}
					}
				}
			}
		}
		else if (forId.HasQuality)
		{
			int num11 = 0;
			for (int num12 = 0; num12 < forId.Attributes.Count; num12++)
			{
				AttributeBase attributeBase2 = forId.Attributes[num12];
				// Attack items (flag set) list nothing here. Protection attributes are excluded
				// because armor protection comes from the equipment loop above.
				if (!flag && !(attributeBase2 is AttributeDegradationMax) && !(attributeBase2 is AttributeEntityDamage) && !(attributeBase2 is AttributeBlockDamage) && !(attributeBase2 is AttributeDegradationRate) && !(attributeBase2 is AttributeAccuracy) && !(attributeBase2 is AttributeVehicleStartDelayInSeconds) && !(attributeBase2 is AttributeVehicleIdleSecondsPerLiter) && !(attributeBase2 is AttributeVehicleNoise) && !(attributeBase2 is AttributeVehicleAcceleration) && !(attributeBase2 is AttributeConcussiveProtection) && !(attributeBase2 is AttributeRadiationProtection) && !(attributeBase2 is AttributePunctureProtection) && !(attributeBase2 is AttributeFireProtection) && !(attributeBase2 is AttributeElectricalProtection) && !(attributeBase2 is AttributeVehiclePlayerStaminaDrainRate) && !(attributeBase2 is AttributeBatteryMaxLoadInVolts) && !(attributeBase2 is AttributeBatteryDischargeTimeInMinutes))
				{
					num11++;
					if (attributeBase2.GetValue(itemStack.itemValue) >= 0.01f)
					{
						list.Add(forId.Attributes[num12].GetColoredInfoString(itemStack.itemValue));
					}
				}
			}
		}
		// Without a running world the raw lines are returned, still ending in "\n" and not grouped
		// into pages.
		if (GameManager.Instance == null || GameManager.Instance.World == null)
		{
			return list;
		}
		if (entityPlayer != null && entityPlayer.Skills != null)
		{
			// Two skill lookups by item id, with the flag false and then true. Level plus progress
			// is truncated, so level 3 at 0.6 progress with max 10 shows "3/10".
			Skill skill = entityPlayer.Skills.GetSkill(forId.Id, false);
			if (skill != null)
			{
				list.Add(XUiM_ItemStack.FormatString(Localization.Get(skill.TitleKey, string.Empty), string.Format("{0}/{1}", (int)((float)skill.Level + skill.PercentThisLevel), skill.MaxLevel)));
			}
			skill = entityPlayer.Skills.GetSkill(forId.Id, true);
			if (skill != null)
			{
				list.Add(XUiM_ItemStack.FormatString(Localization.Get(skill.TitleKey, string.Empty), string.Format("{0}/{1}", (int)((float)skill.Level + skill.PercentThisLevel), skill.MaxLevel)));
			}
		}
		// Pagination skips blank lines, turns each line's trailing newline into a space, and
		// flushes a trimmed page after every seventh counted line. The length check stops a blank
		// line from flushing an empty page. Sixteen non-blank lines give pages of 7, 7 and 2.
		StringBuilder stringBuilder2 = new StringBuilder();
		List<string> list2 = new List<string>();
		int num13 = 0;
		for (int num14 = 0; num14 < list.Count; num14++)
		{
			if (!(list[num14].Trim() == string.Empty))
			{
				stringBuilder2.AppendLine(list[num14].Replace('\n', ' '));
				num13++;
			}
			if (num13 != 0 && num13 % 7 == 0 && stringBuilder2.Length > 0)
			{
				list2.Add(stringBuilder2.ToString().Trim());
				stringBuilder2 = new StringBuilder();
			}
		}
		if (stringBuilder2.Length > 0)
		{
			list2.Add(stringBuilder2.ToString().Trim());
		}
		return list2;
	}

	/// <summary>
	/// Appends buff lines to attrs. Debuff lines are added only if the same text is not already
	/// there. Self-buff lines show the chance truncated to a percent, e.g. 0.25 becomes 25%, and
	/// are skipped when the buff name is empty. The returned string is always empty.
	/// </summary>
	private static string FormatItemActionStat(ItemAction ia, List<string> attrs)
	{
		if (ia.BuffActions == null || ia.BuffActions.All((MultiBuffClassAction t) => t == null))
		{
			return string.Empty;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < ia.BuffActions.Count; i++)
		{
			MultiBuffClassAction multiBuffClassAction = ia.BuffActions[i];
			if (multiBuffClassAction == null)
			{
				continue;
			}
			if (multiBuffClassAction.IsDebuffAction)
			{
				string item = XUiM_ItemStack.FormatString(Localization.Get("xuiItemBuffTarget", string.Empty), multiBuffClassAction.Class.Name);
				if (!attrs.Contains(item))
				{
					attrs.Add(item);
				}
			}
			else if (!string.IsNullOrEmpty(multiBuffClassAction.Class.Name))
			{
				attrs.Add(XUiM_ItemStack.FormatString(Localization.Get("xuiItemBuffSelf", string.Empty), string.Format("{0} ({1}%)", multiBuffClassAction.Class.Name, (int)(multiBuffClassAction.Chance * 100f))));
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Positive values get a "+" prefix; zero returns an empty string, which pagination drops.
	/// </summary>
	private static string AttributeString(string k, float v)
	{
		if (v > 0f)
		{
			return string.Format("{0}: +{1}", k, v.ToCultureInvariantString());
		}
		if (v < 0f)
		{
			return string.Format("{0}: {1}", k, v.ToCultureInvariantString());
		}
		return string.Empty;
	}

	/// <summary>
	/// The trailing newline is turned into a space during pagination and trimmed at page ends.
	/// </summary>
	private static string FormatString(string name, object value)
	{
		return string.Format("{0} {1}\n", name, value);
	}

}
