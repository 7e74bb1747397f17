/// <summary>A point the player marked on the map, with its icon and name; a tracked one stands out on the compass.</summary>
public class Waypoint
{
	public Vector3i pos;

	public string icon = string.Empty;

	public string name = string.Empty;

	public bool bTracked;
}
