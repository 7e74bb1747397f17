/// <summary>
/// Met once the quest's player has the buff that ID names; checked each update while the quest runs.
/// </summary>
public class ObjectiveBuff : BaseObjective
{
	public override void AddHooks()
	{
		QuestEventManager.Current.AddObjectiveToBeUpdated(this);
	}

	public override void RemoveHooks()
	{
		QuestEventManager.Current.RemoveObjectiveToBeUpdated(this);
	}

	public override void Update(float _deltaTime)
	{
		if (this.Complete)
		{
			return;
		}
		foreach (EntityUINotification notification in this.OwnerQuest.OwnerJournal.OwnerPlayer.Stats.Notifications)
		{
			if (notification.Buff != null && notification.Buff.MultiBuffClass.Id.ToLower() == this.ID.ToLower())
			{
				this.Complete = true;
				return;
			}
		}
	}
}
