/// <summary>
/// Met once the quest's player has the buff that ID names.
/// </summary>
public class ObjectiveBuff : BaseObjective
{
	public override void Update(float _deltaTime)
	{
		foreach (EntityUINotification notification in this.OwnerQuest.OwnerJournal.OwnerPlayer.Stats.Notifications)
		{
			if (notification.Buff != null && notification.Buff.MultiBuffClass.Id.ToLower() == this.ID.ToLower())
			{
				this.Complete = true;
			}
		}
	}
}
