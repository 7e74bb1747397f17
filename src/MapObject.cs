using UnityEngine;

/// <summary>A mark on the world map: its kind, its key among the marks of that kind, and where it is.</summary>
public class MapObject
{
	public EnumMapObjectType type;

	public long key;

	public Vector3 position;

	public MapObject(EnumMapObjectType _type, Vector3 _position, long _key)
	{
		this.type = _type;
		this.position = _position;
		this.key = _key;
	}
}
