/*
 * Fills a fixed set of requirement entries with the current skill's requirements whose Level
 * equals the level selected in SkillInfoWindow. Setting Skill or calling Refresh only marks the
 * list dirty. The next Update rebuilds the filtered list, assigns entries in order and clears the
 * rest with a default requirement. SkillInfoWindow is assigned from outside and must be set before
 * an Update runs with a skill.
 */
using System.Collections.Generic;

public class XUiC_SkillRequirementList : XUiController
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
			this.isDirty = true;
		}
	}

	public override void Init()
	{
		base.Init();
		// Entries are gathered once; their count caps how many matching requirements can be shown.
		XUiController[] childrenByType = base.GetChildrenByType<XUiC_SkillRequirementEntry>(null);
		for (int i = 0; i < childrenByType.Length; i++)
		{
			if (childrenByType[i] != null)
			{
				this.requirementEntries.Add(childrenByType[i]);
			}
		}
	}

	public override void Update(float _dt)
	{
		if (this.isDirty)
		{
			this.filteredRequirements.Clear();
			if (this.skill != null)
			{
				for (int i = 0; i < this.skill.SkillRequirements.Count; i++)
				{
					Skill.Requirement requirement = this.skill.SkillRequirements[i];
					// For example, with SelectedLevel 2 only requirements whose Level is 2 are
					// kept.
					if (requirement.Level == this.SkillInfoWindow.SelectedLevel)
					{
						this.filteredRequirements.Add(this.skill.SkillRequirements[i]);
					}
				}
				int count = this.requirementEntries.Count;
				int count2 = this.filteredRequirements.Count;
				for (int j = 0; j < count; j++)
				{
					if (this.requirementEntries[j] is XUiC_SkillRequirementEntry)
					{
						// Extra entries receive default(Skill.Requirement), whose Level 0 makes
						// them show nothing. With 5 entries and 2 matches, entries 2 to 4 are
						// blank; matches beyond the entry count are not shown.
						if (j < count2)
						{
							((XUiC_SkillRequirementEntry)this.requirementEntries[j]).Requirement = this.filteredRequirements[j];
						}
						else
						{
							((XUiC_SkillRequirementEntry)this.requirementEntries[j]).Requirement = default(Skill.Requirement);
						}
					}
				}
			}
			else
			{
				// With no skill, every entry is cleared.
				int count3 = this.requirementEntries.Count;
				for (int k = 0; k < count3; k++)
				{
					if (this.requirementEntries[k] is XUiC_SkillRequirementEntry)
					{
						((XUiC_SkillRequirementEntry)this.requirementEntries[k]).Requirement = default(Skill.Requirement);
					}
				}
			}
			this.isDirty = false;
		}
		base.Update(_dt);
	}

	public void Refresh()
	{
		this.isDirty = true;
	}

	private Skill skill;

	private bool isDirty;

	private bool isRefreshing;

	private List<XUiController> requirementEntries = new List<XUiController>();

	public XUiC_SkillInfoWindow SkillInfoWindow;

	private List<Skill.Requirement> filteredRequirements = new List<Skill.Requirement>();
}
