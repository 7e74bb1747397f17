using UnityEngine;

/// <summary>
/// An integer position: a block in the world, or a block inside a chunk.
/// </summary>
public struct Vector3i
{
    public int x;
    public int y;
    public int z;

    public Vector3i(int _x, int _y, int _z)
    {
        this.x = _x;
        this.y = _y;
        this.z = _z;
    }

    /// <summary>The block that holds the point (each coordinate rounded down).</summary>
    public Vector3i(Vector3 _v)
    {
        this.x = Mathf.FloorToInt(_v.x);
        this.y = Mathf.FloorToInt(_v.y);
        this.z = Mathf.FloorToInt(_v.z);
    }

    public static readonly Vector3i zero = new Vector3i(0, 0, 0);

    public static readonly Vector3i up = new Vector3i(0, 1, 0);

    public Vector3 ToVector3()
    {
        return new Vector3(this.x, this.y, this.z);
    }

    /// <summary>Takes the point's coordinates, each rounded to the nearest whole number.</summary>
    public void RoundToInt(Vector3 _v)
    {
        this.x = Mathf.RoundToInt(_v.x);
        this.y = Mathf.RoundToInt(_v.y);
        this.z = Mathf.RoundToInt(_v.z);
    }

    public static Vector3i operator -(Vector3i _a, Vector3i _b)
    {
        return new Vector3i(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
    }

    public static Vector3i operator +(Vector3i _a, Vector3i _b)
    {
        return new Vector3i(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
    }

    public static bool operator ==(Vector3i _a, Vector3i _b)
    {
        return _a.x == _b.x && _a.y == _b.y && _a.z == _b.z;
    }

    public static bool operator !=(Vector3i _a, Vector3i _b)
    {
        return !(_a == _b);
    }

    public override bool Equals(object _obj)
    {
        return _obj is Vector3i && (Vector3i)_obj == this;
    }

    public override int GetHashCode()
    {
        return this.x * 8976890 + this.y * 981131 + this.z;
    }

    public override string ToString()
    {
        return this.x + ", " + this.y + ", " + this.z;
    }
}
