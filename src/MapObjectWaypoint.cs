using UnityEngine;

/// <summary>A player's waypoint on the map and the compass, a map marker keyed by its position.</summary>
public class MapObjectWaypoint : MapObject
{
	private Waypoint waypoint;

	public MapObjectWaypoint(Waypoint _waypoint) : base(EnumMapObjectType.MapMarker, _waypoint.pos.GetHashCode())
	{
		this.waypoint = _waypoint;
	}

	public override Vector3 GetPosition()
	{
		return this.waypoint.pos.ToVector3();
	}

	public override string GetMapIcon()
	{
		return this.waypoint.icon;
	}

	public override bool IsTracked()
	{
		return this.waypoint.bTracked;
	}
}
