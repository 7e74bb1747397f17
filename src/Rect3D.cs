/*
 * Axis-aligned 3D box modelled on Unity's Rect, stored as a minimum corner plus width, height and
 * depth. Every maximum edge is computed from the minimum and the size. Setters either move the box
 * or resize it while holding the opposite face. The 2D helpers map a Vector2 or Rect onto the x
 * and z axes, treating the box as a ground footprint.
 */
using System;
using UnityEngine;

public struct Rect3D
{
    public float m_XMin;
    public float m_YMin;
    public float m_ZMin;
    /// <summary>
    /// Only the constructors fill these fields, and no property reads them.
    /// </summary>
    public float m_XMax;
    public float m_YMax;
    public float m_ZMax;
    public float m_Width;
    public float m_Height;
    public float m_Depth;
    public Rect3D(Rect3D source)
    {
        this.m_XMin = source.m_XMin;
        this.m_YMin = source.m_YMin;
        this.m_ZMin = source.m_ZMin;
        this.m_XMax = source.m_XMax;
        this.m_YMax = source.m_YMax;
        this.m_ZMax = source.m_ZMax;
        this.m_Width = source.m_Width;
        this.m_Height = source.m_Height;
        this.m_Depth = source.m_Depth;
    }
    /// <summary>
    /// Takes the minimum corner and the size; for example, left 2 with width 5 gives xMax 7.
    /// </summary>
    public Rect3D(float left, float bottom, float back, float width, float height, float depth)
    {
        this.m_XMin = left;
        this.m_YMin = bottom;
        this.m_ZMin = back;
        this.m_XMax = left + width;
        this.m_YMax = bottom + height;
        this.m_ZMax = back + depth;
        this.m_Width = width;
        this.m_Height = height;
        this.m_Depth = depth;
    }
    public Vector3 center
    {
        get
        {
            return new Vector3(this.x + this.m_Width / 2f, this.y + this.m_Height / 2f, this.z + this.m_Depth / 2f);
        }
        // Moves the box so its centre lands on value while keeping the size.
        set
        {
            this.m_XMin = value.x - this.m_Width / 2f;
            this.m_YMin = value.y - this.m_Height / 2f;
            this.m_ZMin = value.z - this.m_Depth / 2f;
        }
    }
    public float height
    {
        get
        {
            return this.m_Height;
        }
        set
        {
            this.m_Height = value;
        }
    }
    public float depth
    {
        get
        {
            return this.m_Depth;
        }
        set
        {
            this.m_Depth = value;
        }
    }
    public Vector3 max
    {
        get
        {
            return new Vector3(this.xMax, this.yMax, this.zMax);
        }
        // Each max setter keeps the minimum and changes the size.
        set
        {
            this.xMax = value.x;
            this.yMax = value.y;
            this.zMax = value.z;
        }
    }
    public Vector3 min
    {
        get
        {
            return new Vector3(this.xMin, this.yMin, this.zMin);
        }
        // Each min setter keeps the maximum and resizes. For example, x 0 with width 10, then xMin
        // = 4, gives width 6 and xMax still 10.
        set
        {
            this.xMin = value.x;
            this.yMin = value.y;
            this.zMin = value.z;
        }
    }
    public Vector3 position
    {
        get
        {
            return new Vector3(this.m_XMin, this.m_YMin, this.m_ZMin);
        }
        // Moves the minimum corner without resizing, so the maximum shifts with it.
        set
        {
            this.m_XMin = value.x;
            this.m_YMin = value.y;
            this.m_ZMin = value.z;
        }
    }
    public Vector3 size
    {
        get
        {
            return new Vector3(this.m_Width, this.m_Height, this.m_Depth);
        }
        set
        {
            this.m_Width = value.x;
            this.m_Height = value.y;
            this.m_Depth = value.z;
        }
    }
    public float top
    {
        get
        {
            return this.m_YMin + this.m_Height;
        }
    }
    public float bottom
    {
        get
        {
            return this.m_YMin;
        }
    }
    public float left
    {
        get
        {
            return this.m_XMin;
        }
    }
    public float right
    {
        get
        {
            return this.m_XMin + this.m_Width;
        }
    }
    public float front
    {
        get
        {
            return this.m_ZMin + this.m_Depth;
        }
    }
    public float back
    {
        get
        {
            return this.m_ZMin;
        }
    }
    public float width
    {
        get
        {
            return this.m_Width;
        }
        set
        {
            this.m_Width = value;
        }
    }
    public float x
    {
        get
        {
            return this.m_XMin;
        }
        // Unlike the xMin setter, this moves the box: x 0 with width 10, then x = 4, keeps width
        // 10 and makes xMax 14.
        set
        {
            this.m_XMin = value;
        }
    }
    public float y
    {
        get
        {
            return this.m_YMin;
        }
        set
        {
            this.m_YMin = value;
        }
    }
    public float z
    {
        get
        {
            return this.m_ZMin;
        }
        set
        {
            this.m_ZMin = value;
        }
    }
    public float xMax
    {
        get
        {
            return this.m_Width + this.m_XMin;
        }
        set
        {
            this.m_Width = value - this.m_XMin;
        }
    }
    public float xMin
    {
        get
        {
            return this.m_XMin;
        }
        set
        {
            float xMax = this.xMax;
            this.m_XMin = value;
            this.m_Width = xMax - this.m_XMin;
        }
    }
    public float yMax
    {
        get
        {
            return this.m_Height + this.m_YMin;
        }
        set
        {
            this.m_Height = value - this.m_YMin;
        }
    }
    public float yMin
    {
        get
        {
            return this.m_YMin;
        }
        set
        {
            float yMax = this.yMax;
            this.m_YMin = value;
            this.m_Height = yMax - this.m_YMin;
        }
    }
    public float zMax
    {
        get
        {
            return this.m_Depth + this.m_ZMin;
        }
        set
        {
            this.m_Depth = value - this.m_ZMin;
        }
    }
    public float zMin
    {
        get
        {
            return this.m_ZMin;
        }
        set
        {
            float zMax = this.zMax;
            this.m_ZMin = value;
            this.m_Depth = zMax - this.m_ZMin;
        }
    }
    /// <summary>
    /// Inclusive on every face, so a point on the boundary counts as inside.
    /// </summary>
    public bool Contains(Vector3 point)
    {
        return point.x >= this.xMin && point.x <= this.xMax && point.y >= this.yMin && point.y <= this.yMax && point.z >= this.zMin && point.z <= this.zMax;
    }
    /// <summary>
    /// The Vector2's y is tested against the z range, and the height is ignored.
    /// </summary>
    public bool Contains(Vector2 point)
    {
        return point.x >= this.xMin && point.x <= this.xMax && point.y >= this.zMin && point.y <= this.zMax;
    }

    /// <summary>
    /// Uses float.Equals, so a NaN field compares equal here but not under ==.
    /// </summary>
    public override bool Equals(object other)
    {
        if (!(other is Rect3D))
        {
            return false;
        }
        Rect3D rect = (Rect3D)other;
        return this.x.Equals(rect.x) && this.y.Equals(rect.y) && this.z.Equals(rect.z) && this.width.Equals(rect.width) && this.height.Equals(rect.height) && this.depth.Equals(rect.depth);
    }
    /// <summary>
    /// Mixes only x, width, y and height, so boxes that differ only in z or depth share a hash,
    /// which still agrees with Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return this.x.GetHashCode() ^ this.width.GetHashCode() << 2 ^ this.y.GetHashCode() >> 2 ^ this.height.GetHashCode() >> 1;
    }
    /// <summary>
    /// Uses strict comparisons, so boxes that only touch on a face do not overlap, unlike the
    /// inclusive Contains.
    /// </summary>
    public bool Overlaps(Rect3D other)
    {
        return other.xMax > this.xMin && other.xMin < this.xMax && other.yMax > this.yMin && other.yMin < this.yMax && other.zMax > this.zMin && other.zMin < this.zMax;
    }
    /// <summary>
    /// The Rect's x and y ranges are tested against this box's x and z ranges.
    /// </summary>
    public bool Overlaps(Rect other)
    {
        return other.xMax > this.xMin && other.xMin < this.xMax && other.yMax > this.zMin && other.yMin < this.zMax;
    }
    /// <summary>
    /// Drops the y axis and keeps the x–z footprint that the 2D Contains and Overlaps use.
    /// </summary>
    public Rect ToRect()
    {
        return new Rect(this.xMin, this.zMin, this.width, this.depth);
    }
    public static bool operator ==(Rect3D lhs, Rect3D rhs)
    {
        return lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height && lhs.z == rhs.z && lhs.depth == rhs.depth;
    }

    /// <summary>
    /// The exact negation of ==, over the same six values.
    /// </summary>
    public static bool operator !=(Rect3D lhs, Rect3D rhs)
    {
        return !(lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height && lhs.z == rhs.z && lhs.depth == rhs.depth);
    }
}
