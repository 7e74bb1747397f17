/// <summary>What a notification shows beside its icon.</summary>
public enum EnumEntityUINotificationDisplayMode
{
	IconOnly,
	IconPlusCurrentValue
}
