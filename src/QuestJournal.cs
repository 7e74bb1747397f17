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

	/// <summary>The tracked quest becomes the first quest marked Tracked, or none.</summary>
	public void UpdateTrackedQuest()
	{
		this.TrackedQuest = this.quests.Find(_q => _q.Tracked);
	}
}
