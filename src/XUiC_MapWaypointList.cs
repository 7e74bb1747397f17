using UnityEngine;

/// <summary>
/// The player's waypoints, a page at a time, in the waypoint rows beside it (the rows under its
/// parent); a row that is pressed becomes the selected waypoint.
/// </summary>
public class XUiC_MapWaypointList : XUiController
{
	public Waypoint SelectedWaypoint;

	public XUiC_MapWaypointListEntry SelectedWaypointEntry;

	private XUiController[] rows;

	private int page;

	public override void Init()
	{
		base.Init();
		this.rows = this.parent.GetChildrenByType<XUiC_MapWaypointListEntry>();
	}

	public override void OnOpen()
	{
		base.OnOpen();
		this.UpdateWaypointsList();
	}

	/// <summary>The next page, when there is one.</summary>
	public void HandlePageUp()
	{
		if ((this.page + 1) * this.rows.Length < this.xui.playerUI.entityPlayer.Waypoints.Count)
		{
			this.page++;
			this.UpdateWaypointsList();
		}
	}

	/// <summary>The page before, down to the first.</summary>
	public void HandlePageDown()
	{
		if (this.page > 0)
		{
			this.page--;
			this.UpdateWaypointsList();
		}
	}

	/// <summary>Fills the rows with the page's waypoints: icon, name and distance from the player; rows past the end are empty.</summary>
	public void UpdateWaypointsList()
	{
		EntityPlayerLocal player = this.xui.playerUI.entityPlayer;
		for (int i = 0; i < this.rows.Length; i++)
		{
			XUiC_MapWaypointListEntry row = (XUiC_MapWaypointListEntry)this.rows[i];
			int index = this.page * this.rows.Length + i;
			row.Index = index;
			row.Waypoint = index < player.Waypoints.Count ? player.Waypoints[index] : null;
			row.Sprite.SpriteName = row.Waypoint == null ? string.Empty : row.Waypoint.icon;
			row.Name.Text = row.Waypoint == null ? string.Empty : row.Waypoint.name;
			row.Distance.Text = row.Waypoint == null ? string.Empty : Mathf.RoundToInt((row.Waypoint.pos.ToVector3() - player.GetPosition()).magnitude) + "m";
			row.Selected = row.Waypoint != null && row.Waypoint == this.SelectedWaypoint;
		}
	}
}
