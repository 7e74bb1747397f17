using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Compares Vector2 keys that hold whole x, z coordinates, exactly.
/// </summary>
public struct VectorsXZEquality : IEqualityComparer<Vector2>
{
    public bool Equals(Vector2 _a, Vector2 _b)
    {
        return _a.x == _b.x && _a.y == _b.y;
    }

    public int GetHashCode(Vector2 _v)
    {
        return ((int)_v.x * 397) ^ (int)_v.y;
    }
}
