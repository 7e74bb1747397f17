/// <summary>
/// Shows one requirement of a skill and supplies its icon, name, required level and met or unmet
/// color. Setting Requirement looks up the required skill by name on the player and marks the entry
/// dirty, so the next Update refreshes its bindings. An empty name means the requirement is on the
/// player's level. A requirement with Level 0, which the owning list assigns as a default to unused
/// entries, gives empty text and the unmet color.
/// </summary>
public class XUiC_SkillRequirementEntry : XUiController
{
	public Skill.Requirement Requirement
	{
		get
		{
			return this.requirement;
		}
		set
		{
			this.requirement = value;
			// Null and empty names both clear requirementSkill, and the bindings then treat the
			// requirement as one on the player's level.
			if (this.requirement.SkillRequired != null && this.requirement.SkillRequired != string.Empty)
			{
				this.requirementSkill = this.xui.playerUI.entityPlayer.Skills.GetSkillByName(this.requirement.SkillRequired);
			}
			else
			{
				this.requirementSkill = null;
			}
			this.isDirty = true;
		}
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		// A Level above zero marks a real requirement. default(Skill.Requirement) has Level 0, so
		// every binding blanks for cleared entries.
		bool flag = this.requirement.Level > 0;
		string fieldName = binding.FieldName;
		switch (fieldName)
		{
		case "haslevelrequirement":
			value = flag.ToString();
			return true;
		case "requirementicon":
			value = string.Empty;
			if (flag)
			{
				// Without a resolved skill, including requirements on the player's level, a
				// question-mark icon is shown.
				value = ((this.requirementSkill == null) ? "ui_question_mark" : this.requirementSkill.Icon);
			}
			return true;
		case "requirementname":
			value = ((!flag) ? string.Empty : ((this.requirementSkill != null) ? Localization.Get(this.requirementSkill.TitleKey, string.Empty) : XUiC_SkillRequirementEntry.LevelKeyword));
			return true;
		case "requirementlevelrequired":
			value = ((!flag) ? string.Empty : this.requirement.SkillLevelRequired.ToString());
			return true;
		case "requirementbindingname":
			value = string.Empty;
			if (flag)
			{
				if (this.requirementSkill != null)
				{
					value = Localization.Get(this.requirementSkill.TitleKey, string.Empty) + " " + this.requirement.SkillLevelRequired;
				}
				else
				{
					value = XUiC_SkillRequirementEntry.LevelKeyword + " " + this.requirement.SkillLevelRequired;
				}
			}
			return true;
		case "requirementcolor":
			value = this.outNotMetColor;
			if (flag)
			{
				if (this.requirementSkill != null)
				{
					// Met once the required skill's level reaches the requirement: level 3 against
					// a requirement of 3 is met, while level 2 is not.
					value = ((this.requirementSkill.Level >= this.requirement.SkillLevelRequired) ? this.outMetColor : this.outNotMetColor);
				}
				else
				{
					// With no skill, the player's own level is compared instead.
					value = ((this.xui.playerUI.entityPlayer.Level >= this.requirement.SkillLevelRequired) ? this.outMetColor : this.outNotMetColor);
				}
			}
			return true;
		}
		return false;
	}

	public static string LevelKeyword
	{
		get
		{
			// The localized word is fetched on first use and cached in a static field shared by
			// every entry. While the lookup returns empty, it is fetched again on the next call.
			if (XUiC_SkillRequirementEntry.lvlKeyword == string.Empty)
			{
				XUiC_SkillRequirementEntry.lvlKeyword = Localization.Get("level", string.Empty);
			}
			return XUiC_SkillRequirementEntry.lvlKeyword;
		}
	}

	private void onRequirementCountChanged(XUiController sender, OnCountChangedEventArgs e)
	{
		this.isDirty = true;
	}

	public override void Update(float _dt)
	{
		if (this.isDirty)
		{
			// Refreshing only when dirty turns each Requirement assignment into one binding
			// refresh on the following Update.
			base.RefreshBindings(this.isDirty);
			this.isDirty = false;
		}
		base.Update(_dt);
	}

	private string matchColor = string.Empty;

	private string nonMatchColor = string.Empty;

	private string outMetColor = "255,184,76";

	private string outNotMetColor = "236,184,150";

	private Skill.Requirement requirement;

	private Skill requirementSkill;

	private bool isDirty;

	private static string lvlKeyword = string.Empty;
}
