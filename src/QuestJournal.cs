using System.Collections.Generic;

/// <summary>
/// A player's quests and the one the player tracks.
/// </summary>
public class QuestJournal
{
	public EntityPlayer OwnerPlayer;

	public List<Quest> quests = new List<Quest>();

	public Quest TrackedQuest;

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
