/*
 * Displays one row of a skill's attribute list: an effect's value at a level, a recipe or perk
 * unlocked at that level, or nothing. The list sets Effect or LockedItem, or calls ClearEntry;
 * each switches statusType and marks the row dirty, and Update then refreshes bindings once.
 * GetBindingValue turns the effect's modifier into a signed number, often a percentage. That
 * number is labelled with a localized name from a static cache that Init fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XUiC_SkillAttributeEntry : XUiController
{
	private enum StatusType
	{
		Empty,
		Attribute,
		Locked
	}

	public XUiC_SkillInfoWindow SkillInfoWindow;

	private Skill.Effect skillEffect;

	private Skill.LockedItem lockedItem;

	private bool isDirty;

	private string currentLevelTextColor = "ffffff";

	private string otherLevelTextColor = "808080";

	/// <summary>
	/// Starts as Attribute; until an effect is set, the attribute string is empty.
	/// </summary>
	private XUiC_SkillAttributeEntry.StatusType statusType = XUiC_SkillAttributeEntry.StatusType.Attribute;

	/// <summary>
	/// Shared by every entry; each Init rewrites the same keys.
	/// </summary>
	public static Dictionary<Skill.Effects, string> AttributeNameCache = new EnumDictionary<Skill.Effects, string>();

	public Skill.Effect Effect
	{
		get
		{
			return this.skillEffect;
		}
		set
		{
			this.skillEffect = value;
			this.statusType = XUiC_SkillAttributeEntry.StatusType.Attribute;
			this.isDirty = true;
		}
	}

	public Skill.LockedItem LockedItem
	{
		get
		{
			return this.lockedItem;
		}
		set
		{
			this.lockedItem = value;
			this.statusType = XUiC_SkillAttributeEntry.StatusType.Locked;
			this.isDirty = true;
		}
	}

	public void ClearEntry()
	{
		// lockedItem is left set, but the Empty status makes every binding ignore it.
		this.skillEffect = null;
		this.statusType = XUiC_SkillAttributeEntry.StatusType.Empty;
		this.isDirty = true;
	}

	public override void Init()
	{
		base.Init();
		// Only enum values 0 through 40 are cached, and the lookup below needs the effect's value
		// to be among them.
		for (int i = 0; i < 41; i++)
		{
			XUiC_SkillAttributeEntry.AttributeNameCache[(Skill.Effects)i] = Localization.Get("Effect_" + ((Skill.Effects)i).ToString(), string.Empty);
		}
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		bool flag = this.skillEffect != null;
		switch (binding.FieldName)
		{
		case "isEntryNotEmpty":
			value = (this.statusType != XUiC_SkillAttributeEntry.StatusType.Empty).ToString();
			return true;
		case "attributestring":
			if (this.statusType == XUiC_SkillAttributeEntry.StatusType.Attribute)
			{
				if (flag)
				{
					float num2 = 1f;
					// Current progress is used, e.g. level 2 with PercentThisLevel 0.5 gives 2.5,
					// unless the info window is previewing a different level, which then replaces
					// it as a whole number.
					float level = this.skillEffect.Parent.Level + this.skillEffect.Parent.PercentThisLevel;
					if (this.SkillInfoWindow != null)
					{
						if (this.SkillInfoWindow.SelectedLevel != this.skillEffect.Parent.Level)
						{
							level = this.SkillInfoWindow.SelectedLevel;
						}
					}
					// num2 starts at 1 and comes back as the effect's factor at that level; the
					// returned modifier decides how it is shown.
					Skill.IModifier mod = this.skillEffect.ModifyValue(level, ref num2);
					// Parsing ignores case; a name that matches no enum value makes Enum.Parse
					// throw.
					Skill.Effects effects = (Skill.Effects)Enum.Parse(typeof(Skill.Effects), this.skillEffect.Name, true);
					string attributeDisplayName = XUiC_SkillAttributeEntry.AttributeNameCache[effects];
					if (mod is Skill.Multiplication)
					{
						// A factor of 1.25 shows +25. For RepairQualityLoss the 1 is not
						// subtracted, so 0.8 becomes -80 and 1.5 becomes +150.
						if (effects != Skill.Effects.RepairQualityLoss)
						{
							num2 -= 1f;
						}
						else if (num2 < 1f)
						{
							num2 *= -1f;
						}
						num2 *= 100f;
						value = string.Format("{0}: {1}", attributeDisplayName, (num2 >= 0f) ? ("+" + num2.ToCultureInvariantString("0")) : num2.ToCultureInvariantString("0"));
					}
					else if (mod is Skill.Division)
					{
						// No plus sign is added: 0.9 shows -10 and 1.2 shows 20.
						num2 -= 1f;
						num2 *= 100f;
						value = string.Format("{0}: {1}", attributeDisplayName, num2.ToCultureInvariantString("0"));
					}
					else if (mod is Skill.Addition)
					{
						bool flag3 = false;
						num2 -= 1f;
						// Results below 1, negatives included, are shown as percentages: 1.05
						// shows +5%, while 6 shows +5.
						if (num2 < 1f)
						{
							num2 *= 100f;
							flag3 = true;
						}
						value = string.Format("{0}: +{1}", attributeDisplayName, num2.ToCultureInvariantString("0") + ((!flag3) ? string.Empty : "%"));
					}
					else if (mod is Skill.Subtraction)
					{
						bool flag4 = false;
						num2 -= 1f;
						// Only results strictly between -1 and 1 become percentages: 0.7 shows
						// -30%, while -4 shows -5.
						if (num2 < 1f && num2 > -1f)
						{
							num2 *= 100f;
							flag4 = true;
						}
						value = string.Format("{0}: {1}", attributeDisplayName, num2.ToCultureInvariantString("0") + ((!flag4) ? string.Empty : "%"));
					}
					else if (mod is Skill.SetValue)
					{
						value = string.Format("{0}: {1}", attributeDisplayName, num2.ToCultureInvariantString("0"));
					}
					else
					{
						// Any other modifier shows the localized missing-multiplier text after the
						// name.
						value = string.Format("{0}: {1}", attributeDisplayName, Localization.Get("Effect_MultiplierMissing", string.Empty));
					}
				}
				else
				{
					value = string.Empty;
				}
			}
			else if (this.statusType == XUiC_SkillAttributeEntry.StatusType.Locked)
			{
				if (this.lockedItem.ItemType == Skill.LockedItem.LockedItemType.Recipe)
				{
					value = string.Format("{0}: {1}", Localization.Get("Label_CraftingRecipe", string.Empty), Localization.Get(this.lockedItem.Name, string.Empty));
				}
				else
				{
					value = string.Format("{0}: {1}", Localization.Get("Label_CraftingPerk", string.Empty), Localization.Get(this.lockedItem.Name, string.Empty));
				}
			}
			else
			{
				value = string.Empty;
			}
			return true;
		// Full colour currentLevelTextColor is used only for a selected, unlocked skill viewed at
		// its own current level. Every other case, including empty rows, is dimmed to
		// otherLevelTextColor.
		case "playerleveltextcolor":
			if (this.statusType != XUiC_SkillAttributeEntry.StatusType.Empty)
			{
				if (base.xui.selectedSkill != null)
				{
					if (base.xui.selectedSkill.IsLocked)
					{
						value = this.otherLevelTextColor;
					}
					else if (this.SkillInfoWindow != null)
					{
						value = ((base.xui.selectedSkill.Level == this.SkillInfoWindow.SelectedLevel) ? this.currentLevelTextColor : this.otherLevelTextColor);
					}
					else
					{
						value = this.otherLevelTextColor;
					}
				}
				else
				{
					value = this.otherLevelTextColor;
				}
			}
			else
			{
				value = this.otherLevelTextColor;
			}
			return true;
		}
		return false;
	}

	private void CountChangedEvent(XUiController _sender, OnCountChangedEventArgs _e)
	{
		this.isDirty = true;
	}

	public override void Update(float _dt)
	{
		if (this.isDirty)
		{
			// isDirty is still true at this point, so true is always passed, and the refresh
			// happens before base.Update runs.
			this.RefreshBindings(this.isDirty);
			this.isDirty = false;
		}
		base.Update(_dt);
	}
}
