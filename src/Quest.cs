using System.Collections.Generic;

/// <summary>
/// A quest a player holds: its journal, its state, its objectives and the values its actions store.
/// </summary>
public class Quest
{
	/// <summary>The id of its QuestClass.</summary>
	public string ID;

	public List<BaseObjective> Objectives = new List<BaseObjective>();

	public QuestJournal OwnerJournal;

	public bool Tracked;

	public bool Active;

	public Dictionary<string, string> DataVariables = new Dictionary<string, string>();

	/// <summary>Whether the player may take the quest again once done, as its class says.</summary>
	public bool Repeatable
	{
		get
		{
			return QuestClass.s_Quests[this.ID].Repeatable;
		}
	}

	/// <summary>The quest becomes active: its objectives start listening for what the player does.</summary>
	public void StartQuest()
	{
		this.Active = true;
		foreach (BaseObjective objective in this.Objectives)
		{
			objective.AddHooks();
		}
	}

	public void CloseQuest()
	{
		this.Active = false;
		foreach (BaseObjective objective in this.Objectives)
		{
			objective.RemoveHooks();
		}
	}
}
