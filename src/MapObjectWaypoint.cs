/// <summary>A waypoint's mark on the world map.</summary>
public class MapObjectWaypoint : MapObject
{
	public Waypoint waypoint;

	public MapObjectWaypoint(Waypoint _waypoint) : base(EnumMapObjectType.MapMarker, _waypoint.pos.ToVector3(), _waypoint.GetHashCode())
	{
		this.waypoint = _waypoint;
	}
}
