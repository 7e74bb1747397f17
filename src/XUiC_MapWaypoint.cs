/// <summary>
/// Finds the sibling waypoint list during Init and keeps a reference to it.
/// </summary>
public class XUiC_MapWaypoint : XUiController
{
	public override void Init()
	{
		base.Init();
		this.waypointList = (XUiC_MapWaypointList)this.Parent.GetChildById("waypointTabList");
	}

	private XUiC_MapWaypointList waypointList;
}
