using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mesh data of one mesh of a chunk as the blocks' shapes build it: triangles of vertices, each
/// vertex with its colour, which carries the face's shading and the light of the cell.
/// </summary>
public class VoxelMesh
{
    public static readonly Color COLOR_TOP = new Color(1f, 1f, 1f, 1f);
    public static readonly Color COLOR_BOTTOM = new Color(0.5f, 0.5f, 0.5f, 1f);
    public static readonly Color COLOR_NORTH = new Color(0.8f, 0.8f, 0.8f, 1f);
    public static readonly Color COLOR_SOUTH = new Color(0.8f, 0.8f, 0.8f, 1f);
    public static readonly Color COLOR_EAST = new Color(0.65f, 0.65f, 0.65f, 1f);
    public static readonly Color COLOR_WEST = new Color(0.65f, 0.65f, 0.65f, 1f);

    public List<Vector3> m_Vertices = new List<Vector3>();
    public List<int> m_Indices = new List<int>();
    public List<Color> m_ColorVertices = new List<Color>();

    public int Triangles
    {
        get { return this.m_Indices.Count / 3; }
    }

    /// <summary>Adds the triangle v0, v1, v2 of the block's face: its colour is the face's shade times the brighter of sun and block light.</summary>
    public void AddBlockSideTri(Vector3 _v0, Vector3 _v1, Vector3 _v2, int _meshIndex, BlockValue _blockValue, Color _color, BlockFace _face, byte _sun, byte _blockLight)
    {
        float light = System.Math.Max(_sun, _blockLight) / 15f;
        Color color = new Color(_color.r * light, _color.g * light, _color.b * light, _color.a);
        foreach (Vector3 v in new[] { _v0, _v1, _v2 })
        {
            this.m_Indices.Add(this.m_Vertices.Count);
            this.m_Vertices.Add(v);
            this.m_ColorVertices.Add(color);
        }
    }
}
