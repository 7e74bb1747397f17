/// <summary>An entry of the active buff list: one buff notification of the player.</summary>
public class XUiC_ActiveBuffEntry : XUiC_SelectableEntry
{
	public EntityUINotification Notification;
}
