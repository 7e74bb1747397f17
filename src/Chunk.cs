using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// A 16 x 256 x 16 column of the world: a block value, a density and, per x/z column, the height
/// of the topmost block. isModified marks a chunk that needs saving. While a generated world is
/// decorated, each column also says what decoration it still takes, and the chunk holds the
/// spawners placed in it.
/// </summary>
public class Chunk
{
    public const int kSize = 16;
    public const int kHeight = 256;
    /// <summary>Save version, written ahead of the chunk's data.</summary>
    private const int kVersion = 2;

    /// <summary>A terrain cell whose density says air, or an air cell whose density says terrain.</summary>
    public struct DensityMismatchInformation
    {
        public int x;
        public int y;
        public int z;
        public sbyte density;
        public int type;

        public override string ToString()
        {
            return string.Format("pos {0} {1} {2} density {3} block type {4}", this.x, this.y, this.z, this.density, this.type);
        }
    }

    public int X;
    public int Z;
    public bool isModified;

    /// <summary>The chunk cluster the chunk belongs to.</summary>
    public int ClrIdx;

    /// <summary>Set once its meshes are built for a player who looks at it.</summary>
    public bool IsDisplayed;

    /// <summary>Its meshes as last built (by MeshDescription index), and whether a block changed since.</summary>
    public VoxelMesh[] meshes;

    public bool NeedsRegeneration = true;

    private uint[] blocks = new uint[kSize * kHeight * kSize];
    private sbyte[] densities = new sbyte[kSize * kHeight * kSize];
    private byte[] heights = new byte[kSize * kSize];
    private Dictionary<Vector3i, TileEntity> tileEntities = new Dictionary<Vector3i, TileEntity>();
    /// <summary>The painted texture of each face of a block, a byte a face, by the block's index.</summary>
    private Dictionary<int, long> textures = new Dictionary<int, long>();
    private EnumDecoAllowed[] decoAllowed = new EnumDecoAllowed[kSize * kSize];
    private List<EntitySpawner> entitySpawners = new List<EntitySpawner>();
    /// <summary>The damage points of the damaged cells, by the cell's index; a block set anew takes its value's damage.</summary>
    private Dictionary<int, int> damages = new Dictionary<int, int>();

    public Chunk(int _x, int _z)
    {
        this.X = _x;
        this.Z = _z;
        for (int i = 0; i < this.densities.Length; i++)
        {
            this.densities[i] = MarchingCubes.DensityAir;
        }
    }

    private static int index(int _x, int _y, int _z)
    {
        return (_y * kSize + _z) * kSize + _x;
    }

    public int GetBlockWorldPosX(int _x)
    {
        return this.X * kSize + _x;
    }

    public int GetBlockWorldPosZ(int _z)
    {
        return this.Z * kSize + _z;
    }

    public BlockValue GetBlock(Vector3i _localPos)
    {
        return this.GetBlock(_localPos.x, _localPos.y, _localPos.z);
    }

    public BlockValue GetBlock(int _x, int _y, int _z)
    {
        BlockValue bv = new BlockValue(this.blocks[index(_x, _y, _z)]);
        if (this.damages.Count > 0)
        {
            this.damages.TryGetValue(index(_x, _y, _z), out bv.damage);
        }
        return bv;
    }

    /// <summary>Sets the cell and keeps the column's height; marks nothing. Returns the old value.</summary>
    public BlockValue SetBlockRaw(int _x, int _y, int _z, BlockValue _bv)
    {
        BlockValue old = this.GetBlock(_x, _y, _z);
        this.blocks[index(_x, _y, _z)] = _bv.rawData;
        if (_bv.damage != 0)
        {
            this.damages[index(_x, _y, _z)] = _bv.damage;
        }
        else
        {
            this.damages.Remove(index(_x, _y, _z));
        }
        int h = this.heights[_x + _z * kSize];
        if (!_bv.isair && _y > h)
        {
            this.heights[_x + _z * kSize] = (byte)_y;
        }
        else if (_bv.isair && _y == h)
        {
            while (h > 0 && this.GetBlock(_x, h, _z).isair)
            {
                h--;
            }
            this.heights[_x + _z * kSize] = (byte)h;
        }
        return old;
    }

    /// <summary>Sets the cell with the density its block has (terrain or air) and marks the chunk modified; returns the old value.</summary>
    public BlockValue SetBlock(World _world, int _x, int _y, int _z, BlockValue _bv)
    {
        BlockValue old = this.SetBlockRaw(_x, _y, _z, _bv);
        this.SetDensity(_x, _y, _z, isTerrain(_bv) ? MarchingCubes.DensityTerrain : MarchingCubes.DensityAir);
        this.isModified = true;
        return old;
    }

    public void AddTileEntity(TileEntity _te)
    {
        this.tileEntities[_te.localChunkPos] = _te;
    }

    /// <summary>The tile entity of the block at the position (in the chunk or in the world), or null.</summary>
    public TileEntity GetTileEntity(Vector3i _pos)
    {
        TileEntity te;
        return this.tileEntities.TryGetValue(World.toBlock(_pos), out te) ? te : null;
    }

    /// <summary>Takes the tile entity of the block at the position out of the chunk when it is a _T.</summary>
    public void RemoveTileEntityAt<T>(World _world, Vector3i _pos) where T : TileEntity
    {
        if (this.GetTileEntity(_pos) is T)
        {
            this.tileEntities.Remove(World.toBlock(_pos));
        }
    }

    public List<TileEntity> GetTileEntities()
    {
        return new List<TileEntity>(this.tileEntities.Values);
    }

    /// <summary>The box the chunk takes in the world.</summary>
    public Bounds GetAABB()
    {
        return new Bounds(new Vector3(this.X * kSize + kSize / 2f, kHeight / 2f, this.Z * kSize + kSize / 2f), new Vector3(kSize, kHeight, kSize));
    }

    /// <summary>
    /// Builds the chunk's meshes from the blocks drawn as models (terrain is drawn from the densities):
    /// each block's shape at its place in the chunk, lit by the sun above the column's top, then the
    /// block's decorations.
    /// </summary>
    public void BuildMeshes()
    {
        this.meshes = new VoxelMesh[MeshDescription.meshes.Length];
        for (int i = 0; i < this.meshes.Length; i++)
        {
            this.meshes[i] = new VoxelMesh();
        }
        LightingAround light = new LightingAround();
        for (int x = 0; x < kSize; x++)
        {
            for (int z = 0; z < kSize; z++)
            {
                int top = this.GetHeight(x, z);
                for (int y = 0; y <= top; y++)
                {
                    BlockValue bv = this.GetBlock(x, y, z);
                    Block block = Block.list[bv.type];
                    if (bv.isair || block == null || block.IsTerrain())
                    {
                        continue;
                    }
                    for (int p = 0; p <= (int)LightingAround.Pos.Middle; p++)
                    {
                        light[(LightingAround.Pos)p] = new Lighting((byte)(y + (p >> 1 & 1) >= top ? 15 : 0), 0);
                    }
                    Vector3i worldPos = new Vector3i(this.GetBlockWorldPosX(x), y, this.GetBlockWorldPosZ(z));
                    Vector3 drawPos = new Vector3(x, y, z);
                    block.shape.renderFull(worldPos, bv, drawPos, null, light, 0L, this.meshes);
                    block.RenderDecorations(worldPos, bv, drawPos, null, light, 0L, this.meshes);
                }
            }
        }
        this.NeedsRegeneration = false;
        this.IsDisplayed = true;
    }

    public void SetTextureFace(int _x, int _y, int _z, BlockFace _face, int _idx)
    {
        int i = index(_x, _y, _z);
        long faces;
        this.textures.TryGetValue(i, out faces);
        int shift = (int)_face * 8;
        this.textures[i] = (faces & ~(0xFFL << shift)) | ((long)(_idx & 0xFF) << shift);
    }

    /// <summary>The texture indices of all six faces of the cell, 8 bits a face (face j in bits j*8 to j*8+7).</summary>
    public long GetTextureFull(int _x, int _y, int _z)
    {
        long faces;
        this.textures.TryGetValue(index(_x, _y, _z), out faces);
        return faces;
    }

    public void SetTextureFull(int _x, int _y, int _z, long _faces)
    {
        this.textures[index(_x, _y, _z)] = _faces;
    }

    public sbyte GetDensity(int _x, int _y, int _z)
    {
        return this.densities[index(_x, _y, _z)];
    }

    /// <summary>Calls the action for each cell that holds a block (no air), skipping the child cells of blocks of several cells unless _bIncludeChilds.</summary>
    public void LoopOverAllNoneEmptyNoneChilds(System.Action<int, int, int, BlockValue> _action, bool _bIncludeChilds)
    {
        for (int y = 0; y < kHeight; y++)
        {
            for (int z = 0; z < kSize; z++)
            {
                for (int x = 0; x < kSize; x++)
                {
                    BlockValue bv = this.GetBlock(x, y, z);
                    if (!bv.isair && (_bIncludeChilds || !bv.ischild))
                    {
                        _action(x, y, z, bv);
                    }
                }
            }
        }
    }

    /// <summary>Sets the cell's density; returns the old one.</summary>
    public sbyte SetDensity(int _x, int _y, int _z, sbyte _density)
    {
        sbyte old = this.densities[index(_x, _y, _z)];
        this.densities[index(_x, _y, _z)] = _density;
        return old;
    }

    /// <summary>The y of the column's topmost block.</summary>
    public byte GetHeight(int _x, int _z)
    {
        return this.heights[_x + _z * kSize];
    }

    public void SetHeight(int _x, int _z, byte _height)
    {
        this.heights[_x + _z * kSize] = _height;
    }

    /// <summary>The y of the column's topmost terrain block (what stands on it left out).</summary>
    public byte GetTerrainHeight(int _x, int _z)
    {
        int y = this.heights[_x + _z * kSize];
        while (y > 0 && !isTerrain(this.GetBlock(_x, y, _z)))
        {
            y--;
        }
        return (byte)y;
    }

    /// <summary>The terrain surface's normal at the column, from the terrain heights beside it (inside the chunk).</summary>
    public Vector3 GetTerrainNormal(int _x, int _z)
    {
        float dx = this.GetTerrainHeight(System.Math.Max(_x - 1, 0), _z) - this.GetTerrainHeight(System.Math.Min(_x + 1, kSize - 1), _z);
        float dz = this.GetTerrainHeight(_x, System.Math.Max(_z - 1, 0)) - this.GetTerrainHeight(_x, System.Math.Min(_z + 1, kSize - 1));
        return new Vector3(dx, 2f, dz).normalized;
    }

    public EnumDecoAllowed GetDecoAllowedAt(int _x, int _z)
    {
        return this.decoAllowed[_x + _z * kSize];
    }

    public void SetDecoAllowedAt(int _x, int _z, EnumDecoAllowed _allowed)
    {
        this.decoAllowed[_x + _z * kSize] = _allowed;
    }

    public int GetBlockDamage(int _x, int _y, int _z)
    {
        int damage;
        return this.damages.TryGetValue(index(_x, _y, _z), out damage) ? damage : 0;
    }

    public void SetBlockDamage(int _x, int _y, int _z, int _damage)
    {
        this.damages[index(_x, _y, _z)] = _damage;
    }

    public List<EntitySpawner> GetEntitySpawners()
    {
        return this.entitySpawners;
    }

    private static bool isTerrain(BlockValue _bv)
    {
        Block block = Block.list[_bv.type];
        return block != null && block.IsTerrain();
    }

    /// <summary>The cells whose density sign disagrees with their block: terrain must be dense, anything else not.</summary>
    public List<DensityMismatchInformation> CheckDensities(bool _bLogMismatches)
    {
        List<DensityMismatchInformation> list = new List<DensityMismatchInformation>();
        for (int i = 0; i < this.blocks.Length; i++)
        {
            BlockValue bv = new BlockValue(this.blocks[i]);
            if (isTerrain(bv) != this.densities[i] < 0)
            {
                DensityMismatchInformation info = new DensityMismatchInformation { x = i % kSize, y = i / (kSize * kSize), z = i / kSize % kSize, density = this.densities[i], type = bv.type };
                list.Add(info);
                if (_bLogMismatches)
                {
                    Log.Out("Chunk " + this.X + "/" + this.Z + " density mismatch at " + info);
                }
            }
        }
        return list;
    }

    /// <summary>Sets each mismatched density to solid terrain or air. False when a cell's block type is unknown.</summary>
    public bool RepairDensities()
    {
        bool ok = true;
        foreach (DensityMismatchInformation info in this.CheckDensities(true))
        {
            if (Block.list[info.type] == null)
            {
                Log.Warning("Chunk {0}/{1}: unknown block type {2} at {3} {4} {5}", this.X, this.Z, info.type, info.x, info.y, info.z);
                ok = false;
                continue;
            }
            this.SetDensity(info.x, info.y, info.z, isTerrain(new BlockValue((uint)info.type)) ? MarchingCubes.DensityTerrain : MarchingCubes.DensityAir);
        }
        return ok;
    }

    public void save(BinaryWriter _bw)
    {
        _bw.Write(kVersion);
        _bw.Write(this.X);
        _bw.Write(this.Z);
        foreach (uint raw in this.blocks)
        {
            _bw.Write(raw);
        }
        _bw.Write((byte[])(System.Array)this.densities);
        _bw.Write(this.heights);
        _bw.Write(this.damages.Count);
        foreach (KeyValuePair<int, int> damage in this.damages)
        {
            _bw.Write(damage.Key);
            _bw.Write(damage.Value);
        }
        _bw.Write(this.tileEntities.Count);
        foreach (TileEntity te in this.tileEntities.Values)
        {
            _bw.Write((byte)te.GetTileEntityType());
            te.write(_bw, TileEntity.StreamModeWrite.Persistency);
        }
    }

    public void load(BinaryReader _br)
    {
        _br.ReadInt32();
        this.X = _br.ReadInt32();
        this.Z = _br.ReadInt32();
        for (int i = 0; i < this.blocks.Length; i++)
        {
            this.blocks[i] = _br.ReadUInt32();
        }
        System.Buffer.BlockCopy(_br.ReadBytes(this.densities.Length), 0, this.densities, 0, this.densities.Length);
        this.heights = _br.ReadBytes(this.heights.Length);
        for (int i = _br.ReadInt32(); i > 0; i--)
        {
            this.damages[_br.ReadInt32()] = _br.ReadInt32();
        }
        for (int i = _br.ReadInt32(); i > 0; i--)
        {
            TileEntity te = TileEntity.Instantiate((TileEntityType)_br.ReadByte(), this);
            te.read(_br, TileEntity.StreamModeRead.Persistency);
            this.AddTileEntity(te);
        }
    }
}
