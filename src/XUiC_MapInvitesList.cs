/// <summary>The waypoints other players shared with the player; the row pressed marks its invite on the map.</summary>
public class XUiC_MapInvitesList : XUiController
{
	public Waypoint SelectedInvite;

	public XUiC_MapInvitesListEntry SelectedInviteEntry;
}
