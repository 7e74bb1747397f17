/*
 * Shows the details of the selected skill and lets the player step through its levels to preview
 * them. Setting CurrentSkill picks the starting preview level, updates the level label and item
 * actions, and passes the skill to the requirement and attribute lists, which read SelectedLevel
 * back from this window. The increment and decrement buttons move and clamp SelectedLevel, then
 * ask those lists to rebuild and refresh bindings. While open, the window listens for experience
 * added to skills and refreshes when it is the current skill. GetBindingValue turns the skill into
 * the strings the layout shows.
 */
using UnityEngine;

public class XUiC_SkillInfoWindow : XUiController
{
	private XUiC_ItemActionList itemActionList;

	private XUiC_SkillRequirementList skillRequirements;

	private XUiC_SkillAttributeList skillAttributes;

	private XUiV_Label labelSkillLevel;

	private bool isDirty;

	private string skillPointsTitle;

	private string defaultSkillBackgroundSprite;

	private Skill currentSkill;

	private int selectedLevel;

	public Skill CurrentSkill
	{
		get
		{
			return this.currentSkill;
		}
		set
		{
			this.currentSkill = value;
			// The preview starts one level ahead, e.g. level 2 of 5 selects 3, and stays at the
			// top when maxed, e.g. 5 of 5 selects 5. The value is dereferenced, so null cannot be
			// assigned.
			if (this.currentSkill.Level < this.currentSkill.MaxLevel)
			{
				this.SelectedLevel = this.currentSkill.Level + 1;
			}
			else
			{
				this.SelectedLevel = this.currentSkill.Level;
			}
			this.labelSkillLevel.Text = this.SelectedLevel.ToString();
			if (this.itemActionList != null)
			{
				this.itemActionList.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Skill, this);
			}
			if (this.skillRequirements != null)
			{
				// The attribute list is updated only when the requirement list exists.
				this.skillRequirements.Skill = value;
				this.skillAttributes.Skill = value;
			}
			this.RefreshBindings(false);
		}
	}

	public int SelectedLevel
	{
		get
		{
			return this.selectedLevel;
		}
		// Only CurrentSkill and the two buttons change the level.
		private set
		{
			this.selectedLevel = value;
		}
	}

	public override void Init()
	{
		base.Init();
		this.itemActionList = base.GetChildByType<XUiC_ItemActionList>();
		this.skillRequirements = base.GetChildByType<XUiC_SkillRequirementList>();
		if (this.skillRequirements != null)
		{
			this.skillRequirements.SkillInfoWindow = this;
		}
		this.skillAttributes = base.GetChildByType<XUiC_SkillAttributeList>();
		if (this.skillAttributes != null)
		{
			this.skillAttributes.SkillInfoWindow = this;
		}
		XUiController childById = this.GetChildById("levelLabel");
		if (childById != null)
		{
			this.labelSkillLevel = (childById.ViewComponent as XUiV_Label);
		}
		XUiController childById2 = this.GetChildById("btnIncrement");
		childById2.OnPress += this.btnIncrement_OnPress;
		XUiController childById3 = this.GetChildById("btnDecrement");
		childById3.OnPress += this.btnDecrement_OnPress;
		this.skillPointsTitle = Localization.Get("xuiSkillPointsTitle", string.Empty);
		this.defaultSkillBackgroundSprite = Localization.Get("xuiSkillsDefaultBackdrop", string.Empty);
	}

	private void btnDecrement_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		this.SelectedLevel -= 1;
		if (this.currentSkill != null)
		{
			// Perks can go down to 0 and other skills to 1, and no skill goes above MaxLevel: a
			// non-perk at 1 decrements to 0 and is clamped back to 1. With no skill the level is
			// not clamped.
			this.SelectedLevel = Mathf.Clamp(this.SelectedLevel, (!this.currentSkill.IsPerk) ? 1 : 0, this.currentSkill.MaxLevel);
		}
		this.labelSkillLevel.Text = this.SelectedLevel.ToString();
		// Refresh only marks the lists dirty; they rebuild on their next Update.
		this.skillRequirements.Refresh();
		this.skillAttributes.Refresh();
		if (this.itemActionList != null)
		{
			this.itemActionList.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Skill, this);
		}
		this.RefreshBindings(false);
	}

	private void btnIncrement_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		this.SelectedLevel++;
		if (this.currentSkill != null)
		{
			// A skill with MaxLevel 5 and 5 selected increments to 6 and is clamped back to 5.
			this.SelectedLevel = Mathf.Clamp(this.SelectedLevel, (!this.currentSkill.IsPerk) ? 1 : 0, this.currentSkill.MaxLevel);
		}
		this.labelSkillLevel.Text = this.SelectedLevel.ToString();
		this.skillRequirements.Refresh();
		this.skillAttributes.Refresh();
		if (this.itemActionList != null)
		{
			this.itemActionList.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Skill, this);
		}
		this.RefreshBindings(false);
	}

	public override void OnOpen()
	{
		base.OnOpen();
		if (this.itemActionList != null)
		{
			this.itemActionList.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Skill, this);
		}
		// Subscribed here and removed in OnClose, so each open adds the handler once.
		XUiEventManager.Instance.OnSkillExperienceAdded += this.XUiEventManager_OnSkillExperienceAdded;
		this.RefreshBindings(false);
	}

	public override void OnClose()
	{
		base.OnClose();
		XUiEventManager.Instance.OnSkillExperienceAdded -= this.XUiEventManager_OnSkillExperienceAdded;
	}

	private void XUiEventManager_OnSkillExperienceAdded(Skill _skill, int _ammount)
	{
		// Compared by reference: only the skill being shown triggers a refresh.
		if (this.currentSkill == _skill)
		{
			this.RefreshBindings(false);
			if (this.skillRequirements != null)
			{
				this.skillRequirements.Skill = _skill;
				this.skillAttributes.Skill = _skill;
			}
		}
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		switch (binding.FieldName)
		{
		case "skillicon":
			value = ((this.currentSkill == null) ? string.Empty : this.currentSkill.Icon);
			return true;
		case "skilltitle":
			// The title key is translated only when the localization dictionary has it; otherwise
			// the raw key is shown. Either way it is uppercased.
			value = ((this.currentSkill == null) ? string.Empty : ((!Localization.dictionary.ContainsKey(this.currentSkill.TitleKey)) ? this.currentSkill.TitleKey : Localization.Get(this.currentSkill.TitleKey, string.Empty))).ToUpper();
			return true;
		case "skilldescription":
			value = ((this.currentSkill == null) ? string.Empty : Localization.Get(this.currentSkill.DescriptionKey, string.Empty));
			return true;
		case "skilllevel":
			value = ((this.currentSkill == null) ? string.Empty : (this.currentSkill.Level.ToString() + "/" + this.currentSkill.MaxLevel));
			return true;
		case "isLocked":
			// With no skill, these give non-boolean placeholder strings instead of True or False.
			value = ((this.currentSkill == null) ? "^" : this.currentSkill.IsLocked.ToString());
			return true;
		case "isUnlocked":
			value = ((this.currentSkill == null) ? "$" : (!this.currentSkill.IsLocked).ToString());
			return true;
		case "title":
			value = ((this.currentSkill == null) ? string.Empty : ((!this.currentSkill.IsPerk) ? ((!this.currentSkill.IsPassive) ? ((!this.currentSkill.IsCrafting) ? string.Empty : "CRAFTING") : string.Empty) : "PERK"));
			return true;
		case "localizedskillcost":
			// Produces localization keys rather than text: a cost of 3 gives "3
			// xuiSkillsSkillPoints", 1 gives "1 xuiSkillsSkillPoint", and 0 or less gives
			// xuiSkillFree.
			value = ((this.currentSkill == null) ? string.Empty : ((this.currentSkill.GetSkillPointCost() <= 0) ? "xuiSkillFree" : string.Format("{0} {1}", this.currentSkill.GetSkillPointCost(), (this.currentSkill.GetSkillPointCost() != 1) ? "xuiSkillsSkillPoints" : "xuiSkillsSkillPoint")));
			return true;
		case "skilllockedandhavenolevelsleft":
			// These two are always opposites while a skill is set.
			value = ((this.currentSkill == null) ? "^" : (this.currentSkill.IsLocked && this.currentSkill.SkillRequirements.Count == 0).ToString());
			return true;
		case "skillunlockedandhaslevelsleft":
			value = ((this.currentSkill == null) ? "$" : (!this.currentSkill.IsLocked || this.currentSkill.SkillRequirements.Count != 0).ToString());
			return true;
		case "skillrequirements":
		{
			bool flag = false;
			string text = "xuiSkillFree";
			if (this.currentSkill != null)
			{
				Skill.Requirement nextMissingRequirement = this.currentSkill.GetNextMissingRequirement(out flag);
				// GetNextMissingRequirement sets flag when a requirement is still missing. The
				// text is then the required skill, or the localized unknown label when its name is
				// empty, followed by the required level.
				if (flag)
				{
					string str = nextMissingRequirement.SkillRequired;
					if (str == string.Empty)
					{
						str = Localization.Get("xuiRequirementsUnknown", string.Empty);
					}
					text = string.Format("{0} {1}", str, nextMissingRequirement.SkillLevelRequired);
				}
			}
			value = text;
			return true;
		}
		case "skillisnotnull":
			value = (this.currentSkill != null).ToString();
			return true;
		case "skillpointslabel":
		{
			string text2 = this.skillPointsTitle;
			// Shows zero points until the game is running and a local player exists.
			value = text2 + "0";
			if (!XUi.IsGameRunning())
			{
				return true;
			}
			EntityPlayerLocal entityPlayer = base.xui.playerUI.entityPlayer;
			if (entityPlayer != null)
			{
				value = text2 + entityPlayer.SkillPoints;
			}
			return true;
		}
		case "playerskillpointspercentageacquired":
			value = ((this.currentSkill == null) ? "0" : this.currentSkill.PercentThisLevel.ToCultureInvariantString());
			return true;
		case "skillisexpandable":
			// Only non-perk skills with a positive experience multiplier count as expandable.
			value = ((this.currentSkill == null) ? "^" : (!this.currentSkill.IsPerk && this.currentSkill.ExpGainMultiplier > 0f).ToString());
			return true;
		case "skillplayerlevel":
			value = ((this.currentSkill == null) ? "0" : this.currentSkill.Level.ToString());
			return true;
		case "skillmaxplayerlevel":
			value = ((this.currentSkill == null) ? "0" : this.currentSkill.MaxLevel.ToString());
			return true;
		case "defaultskillbackgroundsprite":
			value = this.defaultSkillBackgroundSprite;
			return true;
		case "showplayerlevel":
			// Single-level skills hide the level display.
			value = ((this.currentSkill == null) ? false.ToString() : (this.currentSkill.MaxLevel > 1).ToString());
			return true;
		case "skilllevelcost":
		{
			string text3 = "1";
			if (this.currentSkill != null)
			{
				// The cost is looked up only for a previewed level above the current one;
				// otherwise, or with no skill, it shows 1.
				if (this.SelectedLevel > this.currentSkill.Level)
				{
					text3 = this.currentSkill.GetSkillPointCost(this.SelectedLevel) + string.Empty;
				}
			}
			value = text3;
			return true;
		}
		}
		return false;
	}
}
