/*
 * Shapes a block as a corner wedge, a tetrahedron with its right angle at the cell origin and legs
 * along x, y and z. Rotate steps through eight states, which GetRotation maps to four yaws about
 * the up axis, the last four also tipped 90° about the right axis. renderFull rotates the four
 * corners and emits one triangle per face.
 */
using UnityEngine;

public class BlockShapeWedgedCorner : BlockShapeRotatedAbstract
{
    /// <summary>
    /// Not solid and passes all light, since the wedge fills only part of the cell.
    /// </summary>
    public BlockShapeWedgedCorner()
    {
        this.IsSolidCube = false;
        this.IsSolidSpace = false;
        this.LightOpacity = 0;
    }

    protected override void createVertices()
    {
        // Corner at the origin, then top, +x and +z; renderFull refers to them by these indices.
        this.vertices = new Vector3[] { new Vector3(0f, 0f, 0f), new Vector3(0f, 1f, 0f), new Vector3(1f, 0f, 0f), new Vector3(0f, 0f, 1f) };
    }

    public override Quaternion GetRotation(BlockValue _blockValue)
    {
        Quaternion rotation = Quaternion.identity;
        switch (_blockValue.rotation)
        {
            case 0:
                break;
            case 1:
                {
                    rotation = Quaternion.AngleAxis(90f, Vector3.up);
                    break;
                }
            case 2:
                {
                    rotation = Quaternion.AngleAxis(180f, Vector3.up);
                    break;
                }
            case 3:
                {
                    rotation = Quaternion.AngleAxis(270f, Vector3.up);
                    break;
                }
            case 4:
                {
                    rotation = Quaternion.AngleAxis(90f, Vector3.right);
                    break;
                }
            case 5:
                {
                    // The right-axis tip applies first, then the yaw, so states 5 to 7 are state 4
                    // turned by 90°, 180° and 270°.
                    rotation = Quaternion.AngleAxis(90f, Vector3.up) * Quaternion.AngleAxis(90f, Vector3.right);
                    break;
                }
            case 6:
                {
                    rotation = Quaternion.AngleAxis(180f, Vector3.up) * Quaternion.AngleAxis(90f, Vector3.right);
                    break;
                }
            case 7:
                {
                    rotation = Quaternion.AngleAxis(270f, Vector3.up) * Quaternion.AngleAxis(90f, Vector3.right);
                    break;
                }
        }
        return rotation;
    }

    public override void renderFull(Vector3i _worldPos, BlockValue _blockValue, Vector3 _drawPos, Vector3[] _vertices, LightingAround _lightingAround, long _textureFull, VoxelMesh[] _meshes, bool _bForceLocalUVs = false)
    {
        // All four faces share the middle cell's sun and block light.
        byte sun = _lightingAround[LightingAround.Pos.Middle].sun;
        byte block = _lightingAround[LightingAround.Pos.Middle].block;
        Vector3[] array = this.rotateVertices(this.vertices, _drawPos, _blockValue);
        byte meshIndex = Block.list[_blockValue.type].MeshIndex;
        VoxelMesh voxelMesh = _meshes[(int)meshIndex];
        // Triangle 2,1,0 lies in the z = 0 plane, 3,0,1 in x = 0, 3,2,0 in y = 0, and 3,1,2 is the
        // slope; the vertex order sets each triangle's winding.
        voxelMesh.AddBlockSideTri(array[2], array[1], array[0], (int)meshIndex, _blockValue, VoxelMesh.COLOR_SOUTH, BlockFace.South, sun, block);
        voxelMesh.AddBlockSideTri(array[3], array[0], array[1], (int)meshIndex, _blockValue, VoxelMesh.COLOR_WEST, BlockFace.West, sun, block);
        voxelMesh.AddBlockSideTri(array[3], array[1], array[2], (int)meshIndex, _blockValue, VoxelMesh.COLOR_TOP, BlockFace.Top, sun, block);
        voxelMesh.AddBlockSideTri(array[3], array[2], array[0], (int)meshIndex, _blockValue, VoxelMesh.COLOR_BOTTOM, BlockFace.Bottom, sun, block);
    }

    public override byte Rotate(bool _bLeft, int _rotation)
    {
        // Wraps through 0..7: a right step from 7 gives 8 and resets to 0, and a left step from 0
        // gives -1 and resets to 7.
        _rotation += _bLeft ? -1 : 1;
        if (_rotation > 7)
        {
            _rotation = 0;
        }
        if (_rotation < 0)
        {
            _rotation = 7;
        }
        return (byte)_rotation;
    }

    public override bool IsMovementBlocked(BlockValue _blockValue, BlockFace crossingFace)
    {
        // No face blocks movement, whatever the rotation.
        return false;
    }
}
