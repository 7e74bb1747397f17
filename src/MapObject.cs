using UnityEngine;

/// <summary>A thing the world shows on the map and the compass: its kind, its key, where it is and its icon.</summary>
public abstract class MapObject
{
	public EnumMapObjectType type;

	public long key;

	protected MapObject(EnumMapObjectType _type, long _key)
	{
		this.type = _type;
		this.key = _key;
	}

	public abstract Vector3 GetPosition();

	public abstract string GetMapIcon();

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
