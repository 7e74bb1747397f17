using System.Collections.Generic;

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

    /// <summary>The damage the block takes before it breaks ("MaxDamage", 100 when not given).</summary>
    public int MaxDamage
    {
        get { return this.Properties.Contains("MaxDamage") ? (int)this.Properties.GetFloat("MaxDamage") : 100; }
    }

    /// <summary>Whether the block has the tag ("Tags" lists them, comma separated).</summary>
    public bool HasTag(BlockTags _tag)
    {
        string tags;
        return this.Properties.Values.TryGetValue("Tags", out tags) && System.Array.IndexOf(tags.Split(','), _tag.ToString()) >= 0;
    }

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

    /// <summary>Where the creative menu lists the block (EnumCreativeMode): empty for always.</summary>
    public string CreativeMode = string.Empty;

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
        this.shape = new BlockShape(value);
        this.BigDecorationRadius = this.Properties.Values.TryGetValue("BigDecorationRadius", out value) ? int.Parse(value) : 0;
        this.SmallDecorationRadius = this.Properties.Values.TryGetValue("SmallDecorationRadius", out value) ? int.Parse(value) : 0;
        this.CanDecorateOnSlopes = this.Properties.Values.TryGetValue("CanDecorateOnSlopes", out value) && bool.Parse(value);
        this.IsTerrainDecoration = this.Properties.Values.TryGetValue("IsTerrainDecoration", out value) && bool.Parse(value);
        this.Properties.Values.TryGetValue("ActionSkillGroup", out value);
        this.ActionSkillGroup = value ?? string.Empty;
        this.Properties.Values.TryGetValue("CreativeMode", out value);
        this.CreativeMode = value ?? string.Empty;
        this.Properties.Values.TryGetValue("CraftingSkillGroup", out value);
        this.CraftingSkillGroup = value ?? string.Empty;
        Block.list[_id] = this;
        Block.nameToBlock[_name] = this;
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
