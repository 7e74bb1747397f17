using UnityEngine;

/// <summary>
/// The form of a block, named by its "Shape" property: terrain shapes are drawn from the chunk's
/// densities; the others are the BlockShape class of that name (BlockShape + the name), which
/// builds the block's triangles into the chunk's meshes.
/// </summary>
public class BlockShape
{
    /// <summary>Whether decorations of this shape leave the terrain around them as it is.</summary>
    public bool IsOmitTerrainSnappingUp;

    /// <summary>The block the shape belongs to.</summary>
    public Block block;

    /// <summary>The chunk mesh the shape draws into (MeshDescription.MESH_*).</summary>
    public byte MeshIndex;

    /// <summary>Whether the shape fills its cell, so that the faces of its neighbours against it are hidden.</summary>
    public bool IsSolidCube = true;

    /// <summary>Whether nothing can stand in the cell.</summary>
    public bool IsSolidSpace = true;

    /// <summary>How much light the shape keeps back, 0 (none) to 15.</summary>
    public byte LightOpacity = 15;

    private string name;

    public BlockShape()
    {
    }

    public BlockShape(string _name)
    {
        this.name = _name;
    }

    public bool IsTerrain()
    {
        return this.name == "Terrain";
    }

    public virtual void Init(Block _block)
    {
        this.block = _block;
    }

    /// <summary>Runs once every block is loaded.</summary>
    public virtual void LateInit()
    {
    }

    public virtual void OnBlockAdded(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
    }

    public virtual void OnBlockRemoved(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
    }

    /// <summary>Builds the block's own triangles, at _drawPos in the chunk, into the meshes; a plain shape has none.</summary>
    public virtual void renderFull(Vector3i _worldPos, BlockValue _blockValue, Vector3 _drawPos, Vector3[] _vertices, LightingAround _lightingAround, long _textureFull, VoxelMesh[] _meshes, bool _bForceLocalUVs = false)
    {
    }

    /// <summary>Builds what the shape draws beside the block's own triangles; a plain shape draws nothing.</summary>
    public virtual void renderDecorations(Vector3i _worldPos, BlockValue _blockValue, Vector3 _drawPos, Vector3[] _vertices, LightingAround _lightingAround, long _textureFull, VoxelMesh[] _meshes, bool _bForceLocalUVs = false)
    {
    }

    /// <summary>How the block's rotation turns the shape.</summary>
    public virtual Quaternion GetRotation(BlockValue _blockValue)
    {
        return Quaternion.AngleAxis(90f * (_blockValue.rotation & 3), Vector3.up);
    }

    /// <summary>The next rotation to the left or right, through the four turns about the vertical.</summary>
    public virtual byte Rotate(bool _bLeft, int _rotation)
    {
        return (byte)((_rotation + (_bLeft ? 3 : 1)) & 3);
    }

    /// <summary>Whether the shape stops an entity crossing the face.</summary>
    public virtual bool IsMovementBlocked(BlockValue _blockValue, BlockFace _crossingFace)
    {
        return this.IsSolidSpace;
    }

    /// <summary>The meshes the shape draws into, one bit per mesh index.</summary>
    public virtual int GetMeshMask()
    {
        return 1 << (this.MeshIndex & 31);
    }
}
