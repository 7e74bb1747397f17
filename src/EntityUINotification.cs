/// <summary>
/// A notification on an entity's UI; Buff is the buff it stands for, or null.
/// </summary>
public class EntityUINotification
{
	public MultiBuff Buff;
}
