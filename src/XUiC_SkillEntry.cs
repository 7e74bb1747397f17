/// <summary>
/// Shows one skill as a row in the list and supplies its UI binding values: icon, title, level
/// text, colors, cost phrases and a fill fraction for its bar. Assigning Skill refreshes bindings
/// and clears the hover state. Hover changes, experience events for the same skill and the hover
/// check in Update each refresh bindings again. Colors come from XML attributes read in
/// ParseAttribute, and IsSelected is set by the owning list, so the highlight and name-color
/// bindings depend on both. With no skill the row reports empty text and false flags, and it
/// ignores hovering.
/// </summary>
public class XUiC_SkillEntry : XUiController
{
	public Skill Skill
	{
		get
		{
			return this.skill;
		}
		set
		{
			this.skill = value;
			this.RefreshBindings(true);
			this.IsDirty = true;
			// A newly assigned skill starts unhovered, so the swoosh in OnHovered plays again when
			// the pointer next enters the row.
			this.IsHovered = false;
		}
	}

	protected override void OnHovered(OnHoverEventArgs _e)
	{
		base.OnHovered(_e);
		// Only a row holding a skill tracks hover. The state is compared first, so a repeated
		// enter or exit event neither refreshes bindings nor replays the sound.
		if (this.skill != null)
		{
			if (this.IsHovered != _e.IsOver)
			{
				this.IsHovered = _e.IsOver;
				this.RefreshBindings(false);
				if (_e.IsOver)
				{
					Audio.Manager.PlayInsidePlayerHead("misc_swoosh_01", 0UL);
				}
			}
			return;
		}
		this.IsHovered = false;
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		string fieldName = binding.FieldName;
		switch (fieldName)
		{
		case "barrelsprite":
			value = ((this.Skill == null) ? string.Empty : ((this.Skill.Icon == null) ? string.Empty : this.Skill.Icon));
			return true;
		case "barrelname":
			// When no localization entry exists for the title key, the key itself is shown, so a
			// missing entry never gives a blank name.
			value = ((this.Skill == null) ? string.Empty : ((!Localization.dictionary.ContainsKey(this.Skill.TitleKey)) ? this.Skill.TitleKey : Localization.Get(this.Skill.TitleKey, string.Empty)));
			return true;
		case "skilllevel":
			// Reads as level over maximum, such as 3/5.
			value = ((this.Skill == null) ? string.Empty : (this.Skill.Level.ToString() + "/" + this.Skill.MaxLevel));
			return true;
		case "locked":
			value = ((this.Skill == null) ? "false" : this.Skill.IsLocked.ToString());
			return true;
		case "unlocked":
			value = ((this.Skill == null) ? "false" : (!this.Skill.IsLocked).ToString());
			return true;
		case "skillcostphrase":
			value = string.Empty;
			if (this.Skill != null)
			{
				if (this.Skill.SkillPointCostPerLevel == 0)
				{
					value = "xuiSkillCostPhraseNone";
				}
				else
				{
					// Perk is checked before passive, so a skill flagged as both gets the perk
					// phrase. The values are key strings and are not localized here.
					value = ((!this.Skill.IsPerk) ? ((!this.Skill.IsPassive) ? ((!this.Skill.IsCrafting) ? "xuiSkillCostCraft" : "xuiSkillCostCraft") : "xuiSkillCostPassive") : "xuiSkillCostPerk");
				}
			}
			return true;
		case "skillcost":
			value = string.Empty;
			if (this.Skill != null)
			{
				// A skill at its maximum level reports the max-level key instead of a cost.
				// Otherwise a cost of 1 gives 1xuiSkillPoint, a cost of 3 gives 3xuiSkillPoints,
				// and a cost of zero or less gives the over-cap key.
				if (this.Skill.Level == this.Skill.MaxLevel)
				{
					value = "xuiSkillMaxLevel";
				}
				else
				{
					value = ((this.Skill.GetSkillPointCost() > 0) ? (this.Skill.GetSkillPointCost() + ((this.Skill.GetSkillPointCost() == 1) ? "xuiSkillPoint" : "xuiSkillPoints")) : "xuiSkillOverCostCap");
				}
			}
			return true;
		case "missingrequirements":
			// True only for a locked skill with no listed requirements. metrequirements below is
			// its exact negation, so the two bindings drive opposite visuals.
			value = ((this.Skill == null) ? "false" : (this.Skill.IsLocked && this.Skill.SkillRequirements.Count == 0).ToString());
			return true;
		case "metrequirements":
			value = ((this.Skill == null) ? "false" : (!this.Skill.IsLocked || this.Skill.SkillRequirements.Count != 0).ToString());
			return true;
		case "missingrequirementsstring":
		{
			string text = "xuiSkillSomethingMissing";
			bool flag = false;
			if (this.Skill != null)
			{
				// flag reports whether a missing requirement was found. Without one, the generic
				// something-missing key stays as the value.
				Skill.Requirement nextMissingRequirement = this.Skill.GetNextMissingRequirement(out flag);
				if (flag)
				{
					// An empty SkillRequired means the requirement is on the player's level, so
					// the localized word for level is used as the name.
					string str = (!(nextMissingRequirement.SkillRequired == string.Empty)) ? nextMissingRequirement.SkillRequired : Localization.Get("level", string.Empty);
					text = string.Format(Localization.Get("xuiSkillRequirementFull"), str, nextMissingRequirement.SkillLevelRequired);
				}
			}
			value = text;
			return true;
		}
		case "barrelcolor":
			// Locked skills, and perks that CanPurchase rejects, use barrel_color. Every other
			// skill uses barrel_color_unlocked.
			value = ((this.Skill != null) ? ((this.Skill.IsLocked || (this.Skill.IsPerk && !this.Skill.CanPurchase())) ? this.barrelColor : this.barrelColorUnlocked) : this.barrelColor);
			return true;
		case "barrelvisible":
			value = (this.Skill != null).ToString();
			return true;
		case "highlighted":
			value = (this.IsHovered || this.IsSelected).ToString();
			return true;
		case "normal":
			value = (!this.IsHovered && !this.IsSelected).ToString();
			return true;
		case "namecolor":
			// Selection wins over hover: a selected row uses a fixed color, whatever
			// name_color_selected holds.
			value = (this.IsSelected ? "255,184,76,255" : (this.IsHovered ? this.nameColorSelected : this.nameColor));
			return true;
		case "textcolor":
			value = (this.IsSelected ? "13,13,13,255" : "236,184,150,255");
			return true;
		case "barrelfillpercent":
			// The fraction of the maximum reached, counting the partial level. For example, level
			// 2 with PercentThisLevel 0.5 and MaxLevel 5 gives 2.5 / 5 = 0.5.
			value = ((this.Skill == null) ? "0" : ((this.Skill.Level + this.Skill.PercentThisLevel) / this.Skill.MaxLevel).ToCultureInvariantString());
			return true;
		case "barrelfillvisible":
			// The fill shows only when some progress exists and the skill can still gain
			// experience.
			value = ((this.Skill == null) ? "false" : ((this.Skill.Level + this.Skill.PercentThisLevel) / this.Skill.MaxLevel > 0f && this.Skill.ExpGainMultiplier > 0f).ToString());
			return true;
		}
		return false;
	}

	public override bool ParseAttribute(string name, string value, XUiController _parent)
	{
		switch (name)
		{
		case "barrel_color_unlocked":
			this.barrelColorUnlocked = value;
			return true;
		case "barrel_color":
			this.barrelColor = value;
			return true;
		case "name_color":
			this.nameColor = value;
			return true;
		case "name_color_selected":
			this.nameColorSelected = value;
			return true;
		}
		// Unrecognised attributes fall through to the base parser.
		return base.ParseAttribute(name, value, _parent);
	}

	public override void OnOpen()
	{
		base.OnOpen();
		// The subscription lasts only while the row is open. OnClose removes it, so a closed row
		// is not refreshed by experience events.
		XUiEventManager.Instance.OnSkillExperienceAdded += this.OnSkillExperienceAdded;
	}

	public override void OnClose()
	{
		base.OnClose();
		XUiEventManager.Instance.OnSkillExperienceAdded -= this.OnSkillExperienceAdded;
	}

	private void OnSkillExperienceAdded(Skill _skill, int _exp)
	{
		// Events arrive for any skill, so only the row showing that exact skill refreshes.
		if (this.skill == _skill)
		{
			base.RefreshBindings(false);
		}
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// Each frame, a hovered row compares the UI camera's hovered object with its own game
		// object. On a mismatch it runs OnHovered with an exit, so the highlight cannot outlive
		// the pointer.
		if (this.IsHovered && this.xui.playerUI.uiCamera.hoveredObject != base.ViewComponent.UiTransform.gameObject)
		{
			this.OnHovered(new OnHoverEventArgs(false));
		}
	}

	private Skill skill;

	private string barrelColor;

	private string barrelColorUnlocked;

	private string nameColor;

	private string nameColorSelected;

	/// <summary>
	/// Set by XUiC_SkillList; read by the highlight and color bindings.
	/// </summary>
	public bool IsSelected;

	public bool IsHovered;
}
