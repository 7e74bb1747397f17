using UnityEngine;

/// <summary>A marker on the players' maps: what it marks, where, and whose it is.</summary>
public class MapObject
{
    public EnumMapObjectType type;

    public Vector3 position;

    public int entityId;

    public MapObject(EnumMapObjectType _type, Vector3 _position, int _entityId)
    {
        this.type = _type;
        this.position = _position;
        this.entityId = _entityId;
    }
}
