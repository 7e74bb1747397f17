/*
 * Draws a tuft of grass as three crossing upright quads, each one unit wide and one unit high. The
 * constructor makes the shape neither solid nor light-blocking. renderFull lights every triangle
 * with the Middle lighting value and builds each quad twice, once with each winding, so that both
 * sides are drawn.
 */
using UnityEngine;

/// <summary>
/// A tuft of grass: three upright quads through the middle of the cell, turned 60 degrees apart,
/// both sides drawn.
/// </summary>
public class BlockShapeBillboardGrass3 : BlockShape
{
    public BlockShapeBillboardGrass3()
    {
        this.IsSolidCube = false;
        this.IsSolidSpace = false;
        this.LightOpacity = 0;
    }

    public override void renderFull(Vector3i _worldPos, BlockValue _blockValue, Vector3 _drawPos, Vector3[] _vertices, LightingAround _lightingAround, long _textureFull, VoxelMesh[] _meshes, bool _bForceLocalUVs = false)
    {
        Lighting light = _lightingAround[LightingAround.Pos.Middle];
        VoxelMesh mesh = _meshes[this.MeshIndex];
        Vector3 centre = _drawPos + new Vector3(0.5f, 0f, 0.5f);
        for (int i = 0; i < 3; i++)
        {
            // This is half a quad's width, turned 60 degrees per step: i=0 lies along x, i=1 at 60
            // degrees and i=2 at 120 degrees. The points a and b are the bottom ends of the quad.
            Vector3 half = Quaternion.AngleAxis(60f * i, Vector3.up) * new Vector3(0.5f, 0f, 0f);
            Vector3 a = centre - half;
            Vector3 b = centre + half;
            Vector3 up = Vector3.up;
            mesh.AddBlockSideTri(a, a + up, b + up, this.MeshIndex, _blockValue, VoxelMesh.COLOR_SOUTH, BlockFace.South, light.sun, light.block);
            mesh.AddBlockSideTri(a, b + up, b, this.MeshIndex, _blockValue, VoxelMesh.COLOR_SOUTH, BlockFace.South, light.sun, light.block);
            // These two triangles cover the same quad in reverse winding, which makes its back
            // side visible.
            mesh.AddBlockSideTri(b, b + up, a + up, this.MeshIndex, _blockValue, VoxelMesh.COLOR_NORTH, BlockFace.North, light.sun, light.block);
            mesh.AddBlockSideTri(b, a + up, a, this.MeshIndex, _blockValue, VoxelMesh.COLOR_NORTH, BlockFace.North, light.sun, light.block);
        }
    }
}
