/// <summary>
/// A notification on an entity's UI: the buff it stands for (or null), and the value it shows in
/// its units ("%" for a fraction, "degreesF").
/// </summary>
public class EntityUINotification
{
	public MultiBuff Buff;

	public EnumEntityUINotificationDisplayMode DisplayMode;

	public string Units;

	public float CurrentValue;
}
