using System.Collections.Generic;

/// <summary>
/// A living entity's stats, with the notifications its UI shows (such as its active buffs).
/// </summary>
public class EntityStats
{
	public List<EntityUINotification> Notifications = new List<EntityUINotification>();
}
