using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A block type as blocks.xml declares it. Block.list holds them by id; id 0 is air.
/// </summary>
public class Block
{
    /// <summary>As many entries as a BlockValue's type can address.</summary>
    public static Block[] list = new Block[32768];

    /// <summary>Item ids start here; the ids below are the blocks' (and their items').</summary>
    public static int ItemsStartHere = 4096;

    private static Dictionary<string, Block> nameToBlock = new Dictionary<string, Block>();

    public int blockID;

    public DynamicProperties Properties = new DynamicProperties();

    public MaterialBlock blockMaterial;

    public int Stacknumber = 500;

    /// <summary>The skills used with and for crafting this block; "" for none (they are hashed unchecked).</summary>
    public string ActionSkillGroup = string.Empty;

    public string CraftingSkillGroup = string.Empty;

    /// <summary>The block's form (its "Shape" property).</summary>
    public BlockShape shape = new BlockShape(null);

    /// <summary>Around a decoration of this block, the radius kept free of big and of all decorations.</summary>
    public int BigDecorationRadius;

    public int SmallDecorationRadius;

    public bool CanDecorateOnSlopes;

    /// <summary>A decoration that is part of the terrain's surface (the terrain is not snapped up around it).</summary>
    public bool IsTerrainDecoration;

    private string blockName;

    /// <summary>Solid blocks stop entities; air, plants and liquids do not.</summary>
    public virtual bool IsMovementBlocked(WorldBase _world, Vector3i _blockPos, BlockValue _blockValue, BlockFace _face)
    {
        return this.blockID != 0 && (this.blockMaterial == null || (!this.blockMaterial.IsPlant && !this.blockMaterial.IsLiquid));
    }

    /// <summary>How high an entity must step to get onto the block: its full height when it blocks movement.</summary>
    public float MinStepHeight(Vector3i _blockPos, BlockValue _blockValue, UnityEngine.Vector3 _entityPos)
    {
        return this.IsMovementBlocked(null, _blockPos, _blockValue, BlockFace.None) ? 1f : 0f;
    }

    /// <summary>Registers the block under its id and name, after its properties are read.</summary>
    public virtual void Init(int _id, string _name)
    {
        this.blockID = _id;
        this.blockName = _name;
        string value;
        if (this.Properties.Values.TryGetValue("Material", out value))
        {
            this.blockMaterial = MaterialBlock.fromString(value);
            if (this.blockMaterial == null)
            {
                throw new System.Exception("Block " + _name + ": unknown material " + value);
            }
        }
        if (this.Properties.Values.TryGetValue("Stacknumber", out value))
        {
            this.Stacknumber = int.Parse(value);
        }
        this.Properties.Values.TryGetValue("Shape", out value);
        System.Type shapeType = value == null ? null : System.Type.GetType("BlockShape" + value);
        this.shape = shapeType != null && typeof(BlockShape).IsAssignableFrom(shapeType) ? (BlockShape)System.Activator.CreateInstance(shapeType) : new BlockShape(value);
        this.shape.Init(this);
        this.BigDecorationRadius = this.Properties.Values.TryGetValue("BigDecorationRadius", out value) ? int.Parse(value) : 0;
        this.SmallDecorationRadius = this.Properties.Values.TryGetValue("SmallDecorationRadius", out value) ? int.Parse(value) : 0;
        this.CanDecorateOnSlopes = this.Properties.Values.TryGetValue("CanDecorateOnSlopes", out value) && bool.Parse(value);
        this.IsTerrainDecoration = this.Properties.Values.TryGetValue("IsTerrainDecoration", out value) && bool.Parse(value);
        this.Properties.Values.TryGetValue("ActionSkillGroup", out value);
        this.ActionSkillGroup = value ?? string.Empty;
        this.Properties.Values.TryGetValue("CraftingSkillGroup", out value);
        this.CraftingSkillGroup = value ?? string.Empty;
        this.MaxDamage = this.Properties.Values.TryGetValue("MaxDamage", out value) ? int.Parse(value) : 100;
        this.MeshIndex = this.Properties.Values.TryGetValue("MeshIndex", out value) ? byte.Parse(value) : (byte)0;
        if (this.Properties.Values.TryGetValue("Tags", out value))
        {
            foreach (string tag in value.Split(','))
            {
                this.tags |= (BlockTags)System.Enum.Parse(typeof(BlockTags), tag.Trim());
            }
        }
        Block.list[_id] = this;
        Block.nameToBlock[_name] = this;
        this.Init();
    }

    /// <summary>What a block class reads of its properties once the block is registered.</summary>
    public virtual void Init()
    {
    }

    /// <summary>Runs when every block is loaded: the blocks it names (sibling, downgrade) are looked up, and its shape finishes.</summary>
    public virtual void LateInit()
    {
        this.SiblingBlock = this.GetBlockValueFromProperty("SiblingBlock");
        this.DowngradeBlock = this.GetBlockValueFromProperty("DowngradeBlock");
        this.shape.LateInit();
    }

    /// <summary>How many damage points the block takes before it breaks (its MaxDamage property, 100 without it).</summary>
    public int MaxDamage;

    /// <summary>The mesh of the chunk the block is drawn into (MeshDescription.MESH_*).</summary>
    public byte MeshIndex;

    /// <summary>The block that pairs with this one (its SiblingBlock property); air for none.</summary>
    public BlockValue SiblingBlock;

    /// <summary>What the block turns into when it breaks (its DowngradeBlock property); air for none.</summary>
    public BlockValue DowngradeBlock;

    /// <summary>The cells a block of several cells takes; a one-cell block has none.</summary>
    public MultiBlockArray multiBlockPos;

    private BlockTags tags;

    /// <summary>Whether the block has the tag ("Tags" lists them, comma separated).</summary>
    public bool HasTag(BlockTags _tag)
    {
        return (this.tags & _tag) != 0;
    }

    /// <summary>The plain value of the block that the property names; air where the property is missing or empty.</summary>
    public BlockValue GetBlockValueFromProperty(string _propertyName)
    {
        string name;
        return this.Properties.Values.TryGetValue(_propertyName, out name) && name.Length > 0 ? Block.GetBlockValue(name) : BlockValue.Air;
    }

    /// <summary>How much a block divides the strength of a blast (its ExplosionResistance property, 1 without it).</summary>
    public float GetResistance()
    {
        string value;
        return this.Properties.Values.TryGetValue("ExplosionResistance", out value) ? Utils.ParseFloat(value) : 1f;
    }

    /// <summary>A player places the block as the placement found it: it is set in the world and sent on.</summary>
    public virtual void PlaceBlock(WorldBase _world, BlockPlacement.Result _result, EntityAlive _ea)
    {
        _world.SetBlockRPC(_result.blockPos, _result.blockValue);
    }

    /// <summary>
    /// Runs when the block is set into a chunk of the world: the shape's part runs, and a block whose
    /// TileEntity property names a kind of tile entity (a TileEntityType) gets one in its cell.
    /// </summary>
    public virtual void OnBlockAdded(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
        this.shape.OnBlockAdded(_world, _chunk, _blockPos, _blockValue);
        string type;
        if (!_blockValue.ischild && this.Properties.Values.TryGetValue("TileEntity", out type) && _chunk.GetTileEntity(_blockPos) == null)
        {
            TileEntity te = TileEntity.Instantiate((TileEntityType)System.Enum.Parse(typeof(TileEntityType), type), _chunk);
            te.localChunkPos = World.toBlock(_blockPos);
            _chunk.AddTileEntity(te);
        }
    }

    /// <summary>Runs when another block takes its place in the world.</summary>
    public virtual void OnBlockRemoved(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
        this.shape.OnBlockRemoved(_world, _chunk, _blockPos, _blockValue);
    }

    /// <summary>The entity broke the block; true when the block handled it.</summary>
    public virtual bool OnBlockDestroyedBy(WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue, int _entityId, bool _bUseHarvestTool)
    {
        return false;
    }

    /// <summary>A blast that the entity set off broke the block, as that entity breaking it.</summary>
    public virtual void OnBlockDestroyedByExplosion(WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue, int _entityId)
    {
        this.OnBlockDestroyedBy(_world, _clrIdx, _blockPos, _blockValue, _entityId, false);
    }

    /// <summary>The text shown while a player looks at the block; plain blocks show none.</summary>
    public virtual string GetActivationText(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing)
    {
        return null;
    }

    /// <summary>The commands a player can choose on the block; plain blocks have none.</summary>
    public virtual BlockActivationCommand[] GetBlockActivationCommands(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing)
    {
        return new BlockActivationCommand[0];
    }

    /// <summary>The player chose the command with the index; false when nothing happened.</summary>
    public virtual bool OnBlockActivated(int _indexInBlockActivationCommands, WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, EntityAlive _player)
    {
        return false;
    }

    /// <summary>The player used the block; false when nothing happened.</summary>
    public virtual bool OnBlockActivated(WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, EntityAlive _player)
    {
        return false;
    }

    /// <summary>Whether water cannot flow through the sides into the block; plain blocks let it.</summary>
    public virtual bool IsWaterBlocked(IBlockAccess _world, Vector3i _blockPos, BlockValue _blockValue, BlockFaceFlag _sides)
    {
        return false;
    }

    /// <summary>Draws what the block adds to the chunk's meshes beside its own faces: the shape's decorations.</summary>
    public virtual void RenderDecorations(Vector3i _worldPos, BlockValue _blockValue, Vector3 _drawPos, Vector3[] _vertices, LightingAround _lightingAround, long _fulltexture, VoxelMesh[] _meshes)
    {
        this.shape.renderDecorations(_worldPos, _blockValue, _drawPos, _vertices, _lightingAround, _fulltexture, _meshes, false);
    }

    public string GetBlockName()
    {
        return this.blockName;
    }

    /// <summary>Terrain blocks (Shape "Terrain") are the ones drawn from the chunk's densities.</summary>
    public bool IsTerrain()
    {
        return this.shape.IsTerrain();
    }

    /// <summary>The value the block takes when world generation places it; a plain block keeps the one given.</summary>
    public virtual BlockValue OnBlockPlaced(WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue, System.Random _random)
    {
        return _blockValue;
    }

    /// <summary>The plain value of the named block, or air when no block has that name.</summary>
    public static BlockValue GetBlockValue(string _blockName)
    {
        Block block;
        BlockValue value = BlockValue.Air;
        if (Block.nameToBlock.TryGetValue(_blockName, out block))
        {
            value.type = block.blockID;
        }
        return value;
    }

    /// <summary>What a trader pays for one bundle of the block (its EconomicValue property).</summary>
    public float EconomicValue
    {
        get { return this.PropertyOr("EconomicValue", 0f); }
    }

    public int EconomicBundleSize
    {
        get { return (int)this.PropertyOr("EconomicBundleSize", 1f); }
    }

    public bool SellableToTrader
    {
        get
        {
            string value;
            return !this.Properties.Values.TryGetValue("SellableToTrader", out value) || bool.Parse(value);
        }
    }

    public string DescriptionKey
    {
        get { return this.blockName + "Desc"; }
    }

    /// <summary>Seconds the block burns in a fire.</summary>
    public int FuelValue
    {
        get { return (int)this.PropertyOr("FuelValue", 0f); }
    }

    /// <summary>How hard the block is to damage (its Hardness property, 1 without it).</summary>
    public float GetHardness()
    {
        return this.PropertyOr("Hardness", 1f);
    }

    public int GetWeight()
    {
        return (int)this.PropertyOr("Weight", 0f);
    }

    public string GetLocalizedBlockName()
    {
        return Localization.Get(this.blockName, string.Empty);
    }

    private float PropertyOr(string _name, float _default)
    {
        return this.Properties.Contains(_name) ? this.Properties.GetFloat(_name) : _default;
    }
}
