/*
 * Draws a block as the full cube of its cell. createVertices builds the eight corners, and the
 * base Init calls it, so they exist before renderFull runs. renderFull turns the corners by the
 * block's rotation and adds two triangles for each of the six faces.
 */
using UnityEngine;

/// <summary>
/// A shape drawn from its model. The models are engine assets, not present here: the placeholder
/// drawn for each is the full cube of its cell.
/// </summary>
public class BlockShapeNew : BlockShapeRotatedAbstract
{
    /// <summary>
    /// Corner indices in groups of four, one group per face, in the order of faces and of the
    /// colors array in renderFull.
    /// </summary>
    private static readonly int[] cubeFaces = new int[] { 2, 3, 7, 6, 1, 0, 4, 5, 4, 6, 7, 5, 0, 1, 3, 2, 0, 2, 6, 4, 1, 5, 7, 3 };

    private static readonly BlockFace[] faces = new BlockFace[] { BlockFace.Top, BlockFace.Bottom, BlockFace.North, BlockFace.South, BlockFace.West, BlockFace.East };

    protected override void createVertices()
    {
        this.vertices = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            // The bits of the index give the corner: bit 0 is x, bit 1 is y and bit 2 is z. For
            // example, i=5 (binary 101) gives (1, 0, 1).
            this.vertices[i] = new Vector3(i & 1, (i >> 1) & 1, (i >> 2) & 1);
        }
    }

    public override void renderFull(Vector3i _worldPos, BlockValue _blockValue, Vector3 _drawPos, Vector3[] _vertices, LightingAround _lightingAround, long _textureFull, VoxelMesh[] _meshes, bool _bForceLocalUVs = false)
    {
        Lighting light = _lightingAround[LightingAround.Pos.Middle];
        Vector3[] v = this.rotateVertices(this.vertices, _drawPos, _blockValue);
        Color[] colors = new Color[] { VoxelMesh.COLOR_TOP, VoxelMesh.COLOR_BOTTOM, VoxelMesh.COLOR_NORTH, VoxelMesh.COLOR_SOUTH, VoxelMesh.COLOR_WEST, VoxelMesh.COLOR_EAST };
        VoxelMesh mesh = _meshes[this.MeshIndex];
        for (int f = 0; f < 6; f++)
        {
            int[] q = new int[] { cubeFaces[f * 4], cubeFaces[f * 4 + 1], cubeFaces[f * 4 + 2], cubeFaces[f * 4 + 3] };
            // The four corners q0 to q3 are split along the q0–q2 diagonal into two triangles.
            mesh.AddBlockSideTri(v[q[0]], v[q[1]], v[q[2]], this.MeshIndex, _blockValue, colors[f], faces[f], light.sun, light.block);
            mesh.AddBlockSideTri(v[q[0]], v[q[2]], v[q[3]], this.MeshIndex, _blockValue, colors[f], faces[f], light.sun, light.block);
        }
    }
}
