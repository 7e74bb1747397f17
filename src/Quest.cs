using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A quest a player holds: its journal, its state, its objectives and the values its actions store.
/// </summary>
public class Quest
{
	public enum QuestState
	{
		InProgress,
		Completed,
		Failed
	}

	/// <summary>The id of its QuestClass.</summary>
	public string ID;

	public List<BaseObjective> Objectives = new List<BaseObjective>();

	public QuestJournal OwnerJournal;

	public bool Tracked;

	public bool Active;

	public QuestState CurrentState;

	/// <summary>The phase the quest is in: objectives of a later phase are not shown yet.</summary>
	public byte CurrentPhase = 1;

	/// <summary>The world time at which the quest was finished, 0 while it runs.</summary>
	public ulong FinishTime;

	public List<BaseRequirement> Requirements = new List<BaseRequirement>();

	public List<BaseReward> Rewards = new List<BaseReward>();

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

	/// <summary>Whether the quest points at a place: a treasure chest whose point the server sent.</summary>
	public bool HasPosition
	{
		get
		{
			return this.treasure() != null;
		}
	}

	public Vector3 Position
	{
		get
		{
			ObjectiveTreasureChest chest = this.treasure();
			return chest == null ? Vector3.zero : chest.position.ToVector3();
		}
	}

	private ObjectiveTreasureChest treasure()
	{
		return (ObjectiveTreasureChest)this.Objectives.Find(_o => _o is ObjectiveTreasureChest && ((ObjectiveTreasureChest)_o).position.y != -1);
	}

	/// <summary>The requirements' descriptions a line each, coloured by the marker of a met ([$reqc]) or failed ([$failreqc]) one.</summary>
	public string RequirementsString
	{
		get
		{
			List<string> lines = new List<string>();
			foreach (BaseRequirement requirement in this.Requirements)
			{
				lines.Add((requirement.CheckRequirement() ? "[[$reqc]]" : "[[$failreqc]]") + requirement.Description + "[-]");
			}
			return string.Join("\n", lines.ToArray());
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
