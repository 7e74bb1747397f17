using UnityEngine;

/// <summary>The marker of a player's bedroll.</summary>
public class MapObjectSleepingBag : MapObject
{
    public MapObjectSleepingBag(Vector3 _position, Entity _owner)
        : base(EnumMapObjectType.SleepingBag, _position, _owner.entityId)
    {
    }
}
