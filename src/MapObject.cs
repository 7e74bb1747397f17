using UnityEngine;

/// <summary>A marker on the players' maps and compass: its kind, its key among its kind (the owner's entity id for a bedroll), where it is and how it shows.</summary>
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

    public virtual bool IsOnCompass()
    {
        return true;
    }

    public virtual string GetCompassIcon()
    {
        return "ui_game_symbol_" + this.type.ToString().ToLower();
    }

    public Color GetMapIconColor()
    {
        return this.iconColor;
    }

    public Vector3 GetPosition()
    {
        return this.position;
    }
}
