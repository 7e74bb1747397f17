/*
 * Fills a fixed set of child attribute entries from a skill. Setting Skill or calling Refresh only
 * marks the list dirty. The next Update gathers all of the skill's effects, then the locked items
 * whose UnlockLevel equals the info window's selected level, and hands them to the entries in that
 * order. Entries past the gathered items are cleared, and all entries are cleared when there is no
 * skill.
 */
using System.Collections.Generic;

public class XUiC_SkillAttributeList : XUiController
{
	private Skill skill;

	private List<XUiController> skillEntries = new List<XUiController>();

	/// <summary>
	/// Holds Skill.Effect and Skill.LockedItem objects mixed together; their order is the row
	/// order.
	/// </summary>
	private List<object> totalSkillEffects = new List<object>();

	private bool isDirty;

	private bool childControlsRefreshed;

	public XUiC_SkillInfoWindow SkillInfoWindow;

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
		XUiController[] childrenByType = base.GetChildrenByType<XUiC_SkillAttributeEntry>(null);
		for (int i = 0; i < childrenByType.Length; i++)
		{
			if (childrenByType[i] != null)
			{
				(childrenByType[i] as XUiC_SkillAttributeEntry).SkillInfoWindow = this.SkillInfoWindow;
				this.skillEntries.Add(childrenByType[i]);
			}
		}
	}

	public override void Update(float _dt)
	{
		if (this.isDirty)
		{
			this.totalSkillEffects.Clear();
			if (this.skill != null)
			{
				using (Dictionary<Skill.Effects, Skill.Effect>.ValueCollection.Enumerator enumerator = this.skill.effects.Values.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Skill.Effect item = enumerator.Current;
						this.totalSkillEffects.Add(item);
					}
				}
				if (this.skill.LockedItems != null)
				{
					for (int i = 0; i < this.skill.LockedItems.Count; i++)
					{
						Skill.LockedItem item2 = this.skill.LockedItems[i];
						// SkillInfoWindow must be set here whenever the skill has locked items.
						if (item2.UnlockLevel == this.SkillInfoWindow.SelectedLevel)
						{
							this.totalSkillEffects.Add(item2);
						}
					}
				}
				int count = this.skillEntries.Count;
				int count2 = this.totalSkillEffects.Count;
				for (int j = 0; j < count; j++)
				{
					// SkillInfoWindow is copied again on every rebuild, so entries get it even if
					// it was not yet set when Init ran.
					if (this.skillEntries[j] is XUiC_SkillAttributeEntry)
					{
						(this.skillEntries[j] as XUiC_SkillAttributeEntry).SkillInfoWindow = this.SkillInfoWindow;
						// With 5 entries, 3 effects and 1 matching locked item, entries 0 to 2
						// show effects, entry 3 shows the item and entry 4 is cleared; items
						// beyond the entry count are not shown.
						if (j < count2)
						{
							if (this.totalSkillEffects[j] is Skill.Effect)
							{
								(this.skillEntries[j] as XUiC_SkillAttributeEntry).Effect = (Skill.Effect)this.totalSkillEffects[j];
							}
							else if (this.totalSkillEffects[j] is Skill.LockedItem)
							{
								(this.skillEntries[j] as XUiC_SkillAttributeEntry).LockedItem = (Skill.LockedItem)this.totalSkillEffects[j];
							}
						}
						else
						{
							(this.skillEntries[j] as XUiC_SkillAttributeEntry).ClearEntry();
						}
					}
				}
			}
			else
			{
				int count3 = this.skillEntries.Count;
				for (int k = 0; k < count3; k++)
				{
					if (this.skillEntries[k] is XUiC_SkillAttributeEntry)
					{
						(this.skillEntries[k] as XUiC_SkillAttributeEntry).SkillInfoWindow = this.SkillInfoWindow;
						(this.skillEntries[k] as XUiC_SkillAttributeEntry).ClearEntry();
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
}
