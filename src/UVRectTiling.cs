using UnityEngine;

/// <summary>A texture's place in a texture atlas: its rect, and how many blocks wide and high it tiles.</summary>
public struct UVRectTiling
{
    public Rect uv;
    public int blockW;
    public int blockH;
}
