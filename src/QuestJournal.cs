using System;
using System.Collections.Generic;

/// <summary>
/// A player's quests and the one the player tracks.
/// </summary>
public class QuestJournal
{
	public EntityPlayer OwnerPlayer;

	public List<Quest> quests = new List<Quest>();

	public Quest TrackedQuest;

	/// <summary>Told of each quest taken into the journal, and of each taken out.</summary>
	public event QuestJournal_QuestEvent QuestAccepted;

	public event QuestJournal_QuestEvent QuestRemoved;

	/// <summary>A quest of the journal changed (an objective was met).</summary>
	public event QuestJournal_QuestEvent QuestChanged;

	public QuestJournal(EntityPlayer _owner)
	{
		this.OwnerPlayer = _owner;
	}

	/// <summary>The active quest of the given quest class, or null.</summary>
	public Quest FindActiveQuest(string _questId)
	{
		return this.quests.Find(_q => _q.Active && _q.ID == _questId);
	}

	/// <summary>The tracked quest becomes the first quest marked Tracked, or none.</summary>
	public void UpdateTrackedQuest()
	{
		this.TrackedQuest = this.quests.Find(_q => _q.Tracked);
	}

	/// <summary>Takes the quest into the journal and starts it.</summary>
	public void AddQuest(Quest _quest)
	{
		_quest.OwnerJournal = this;
		this.quests.Add(_quest);
		_quest.StartQuest();
		if (this.QuestAccepted != null)
		{
			this.QuestAccepted(_quest);
		}
	}

	/// <summary>Takes the quest out of the journal; a tracked quest is no longer tracked.</summary>
	public void RemoveQuest(Quest _quest)
	{
		if (!this.quests.Remove(_quest))
		{
			return;
		}
		if (this.TrackedQuest == _quest)
		{
			this.TrackedQuest = null;
			this.ForceRefreshTrackedQuest();
		}
		if (this.QuestRemoved != null)
		{
			this.QuestRemoved(_quest);
		}
	}

	public void RefreshQuest(Quest _quest)
	{
		if (this.QuestChanged != null)
		{
			this.QuestChanged(_quest);
		}
	}

	/// <summary>The UI of the journal's player tracks the journal's tracked quest.</summary>
	public void ForceRefreshTrackedQuest()
	{
		LocalPlayerUI ui = LocalPlayerUI.GetUIForPrimaryPlayer();
		if (ui != null && ui.entityPlayer == this.OwnerPlayer)
		{
			ui.xui.QuestTracker.TrackedQuest = this.TrackedQuest;
		}
	}

	/// <summary>A journal saved while several quests could be tracked keeps only its tracked quest (or else the first marked) tracked.</summary>
	public void HandleBackwardsCompatibilityIssue()
	{
		if (this.TrackedQuest == null)
		{
			this.UpdateTrackedQuest();
		}
		foreach (Quest quest in this.quests)
		{
			quest.Tracked = quest == this.TrackedQuest;
		}
	}

	/// <summary>The journal's quest of that id, or null.</summary>
	public Quest FindQuest(string _id)
	{
		return this.quests.Find(_q => _q.ID == _id);
	}

	/// <summary>Takes the quest of that id out of the journal whatever its state: it is closed and no longer tracked.</summary>
	public void ForceRemoveQuest(string _id)
	{
		Quest quest = this.FindQuest(_id);
		if (quest == null)
		{
			return;
		}
		quest.CloseQuest();
		this.quests.Remove(quest);
		if (this.TrackedQuest == quest)
		{
			this.TrackedQuest = null;
		}
	}
}
