/// <summary>Met once the player spends a skill point on the skill that ID names.</summary>
public class ObjectiveSkillPoint : BaseObjective
{
	public override void AddHooks()
	{
		QuestEventManager.Current.SkillPointSpent += this.Current_SkillPointSpent;
	}

	public override void RemoveHooks()
	{
		QuestEventManager.Current.SkillPointSpent -= this.Current_SkillPointSpent;
	}

	private void Current_SkillPointSpent(string _skillName)
	{
		if (_skillName == this.ID)
		{
			this.Complete = true;
		}
	}
}
