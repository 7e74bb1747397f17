/// <summary>A place the player marked on the map, with its icon and name, and whether the player tracks it.</summary>
public class Waypoint
{
	public Vector3i pos;

	public string icon = string.Empty;

	public string name = string.Empty;

	public bool bTracked;
}
