using UnityEngine;

/// <summary>A marker on the players' maps and compasses: its kind, its key among its kind (the owner's entity id for a bedroll), where it is and how it shows.</summary>
public class MapObject
{
    public EnumMapObjectType type;

    public long key;

    protected Vector3 position;

    public Color iconColor = Color.white;

    public MapObject(EnumMapObjectType _type, Vector3 _position, long _key)
    {
        this.type = _type;
        this.position = _position;
        this.key = _key;
    }

    public Vector3 GetPosition()
    {
        return this.position;
    }

    /// <summary>The marker's sprite on the map: named after its kind.</summary>
    public virtual string GetMapIcon()
    {
        return "ui_game_symbol_map_" + this.type.ToString().ToLower();
    }

    public virtual string GetCompassIcon()
    {
        return "ui_game_symbol_" + this.type.ToString().ToLower();
    }

    public virtual bool IsOnCompass()
    {
        return true;
    }

    public virtual bool IsTracked()
    {
        return false;
    }

    public Color GetMapIconColor()
    {
        return this.iconColor;
    }

    /// <summary>The icon shrinks with the distance: full size near, a quarter at 256 blocks and beyond.</summary>
    public virtual float GetCompassIconScale(float _distance)
    {
        return Mathf.Lerp(0.25f, 1f, 1f - Mathf.Clamp01(_distance / 256f));
    }
}
