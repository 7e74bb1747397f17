using UnityEngine;

/// <summary>Helpers for the engine's boxes.</summary>
public static class BoundsUtils
{
    /// <summary>The box grown by _x, _y and _z on each side.</summary>
    public static Bounds ExpandBounds(this Bounds _bounds, float _x, float _y, float _z)
    {
        return new Bounds(_bounds.center, _bounds.size + new Vector3(2f * _x, 2f * _y, 2f * _z));
    }
}
