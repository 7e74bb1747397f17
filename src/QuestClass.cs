using System.Collections.Generic;

/// <summary>
/// A quest as quests.xml defines it: its actions, objectives, rewards and requirements.
/// </summary>
public class QuestClass
{
	public static Dictionary<string, QuestClass> s_Quests = new Dictionary<string, QuestClass>();

	public string ID;

	public string Name;

	public string Icon = string.Empty;

	public string Description = string.Empty;

	public string Category = string.Empty;

	public string SubTitle = string.Empty;

	public string Difficulty = string.Empty;

	public bool Repeatable;

	/// <summary>The largest objective phase.</summary>
	public byte HighestPhase;

	public List<BaseQuestAction> Actions = new List<BaseQuestAction>();

	public List<BaseObjective> Objectives = new List<BaseObjective>();

	public List<BaseReward> Rewards = new List<BaseReward>();

	public List<BaseRequirement> Requirements = new List<BaseRequirement>();

	public QuestClass(string _id)
	{
		this.ID = _id;
	}

	/// <summary>The quest class of that id, or null.</summary>
	public static QuestClass GetQuest(string _id)
	{
		QuestClass questClass;
		return _id != null && QuestClass.s_Quests.TryGetValue(_id, out questClass) ? questClass : null;
	}

	/// <summary>A new quest of the class, with its own copy of each objective, requirement and reward; null for an unknown id.</summary>
	public static Quest CreateQuest(string _id)
	{
		QuestClass questClass;
		if (!QuestClass.s_Quests.TryGetValue(_id, out questClass))
		{
			return null;
		}
		Quest quest = new Quest { ID = _id };
		foreach (BaseObjective objective in questClass.Objectives)
		{
			BaseObjective copy = objective.Clone();
			copy.OwnerQuest = quest;
			quest.Objectives.Add(copy);
		}
		foreach (BaseRequirement requirement in questClass.Requirements)
		{
			BaseRequirement copy = requirement.Clone();
			copy.OwnerQuest = quest;
			copy.SetupRequirement();
			quest.Requirements.Add(copy);
		}
		foreach (BaseReward reward in questClass.Rewards)
		{
			BaseReward copy = reward.Clone();
			copy.OwnerQuest = quest;
			quest.Rewards.Add(copy);
		}
		return quest;
	}

	public void AddAction(BaseQuestAction _action)
	{
		this.Actions.Add(_action);
	}

	public void AddObjective(BaseObjective _objective)
	{
		this.Objectives.Add(_objective);
	}

	public void AddReward(BaseReward _reward)
	{
		this.Rewards.Add(_reward);
	}

	public void AddRequirement(BaseRequirement _requirement)
	{
		this.Requirements.Add(_requirement);
	}
}
