using UnityEngine;

/// <summary>A marker on the players' maps and compasses: what it marks, where, and whose it is.</summary>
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

    public Vector3 GetPosition()
    {
        return this.position;
    }

    /// <summary>The marker's sprite: named after its kind.</summary>
    public virtual string GetMapIcon()
    {
        return "ui_game_symbol_map_" + this.type.ToString().ToLower();
    }

    public virtual bool IsOnCompass()
    {
        return true;
    }

    public virtual bool IsTracked()
    {
        return false;
    }

    public virtual Color GetMapIconColor()
    {
        return Color.white;
    }

    /// <summary>The icon shrinks with the distance: full size near, a quarter at 256 blocks and beyond.</summary>
    public virtual float GetCompassIconScale(float _distance)
    {
        return Mathf.Lerp(0.25f, 1f, 1f - Mathf.Clamp01(_distance / 256f));
    }
}
