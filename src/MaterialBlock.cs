using System.Collections.Generic;

/// <summary>
/// A block material from materials.xml, which blocks name in their "Material" property.
/// </summary>
public class MaterialBlock
{
    public static Dictionary<string, MaterialBlock> materials = new Dictionary<string, MaterialBlock>();

    public string id;

    public DynamicProperties Properties = new DynamicProperties();

    /// <summary>The group damage bonuses are given for (DamageMultiplier).</summary>
    public string DamageCategory;

    /// <summary>What the forge melts the material into, or null.</summary>
    public string ForgeCategory;

    public bool IsLiquid;

    public int StabilityGlue;

    /// <summary>Plants grow only on blocks whose material's FertileLevel is above 0.</summary>
    public bool IsPlant;

    public int FertileLevel;

    /// <summary>Ground cover (grass, snow) that big decorations may stand in.</summary>
    public bool IsGroundCover;

    public DataItem<int> Mass = new DataItem<int>(1);

    public MaterialBlock(string _id)
    {
        this.id = _id;
        MaterialBlock.materials[_id] = this;
    }

    /// <summary>Takes the material's values from its properties.</summary>
    public void Init()
    {
        string value;
        this.Properties.Values.TryGetValue("DamageCategory", out this.DamageCategory);
        this.Properties.Values.TryGetValue("ForgeCategory", out this.ForgeCategory);
        this.IsLiquid = this.Properties.Values.TryGetValue("IsLiquid", out value) && bool.Parse(value);
        this.IsPlant = this.Properties.Values.TryGetValue("IsPlant", out value) && bool.Parse(value);
        this.IsGroundCover = this.Properties.Values.TryGetValue("IsGroundCover", out value) && bool.Parse(value);
        this.FertileLevel = this.Properties.Values.TryGetValue("FertileLevel", out value) ? int.Parse(value) : 0;
        if (this.Properties.Values.TryGetValue("StabilityGlue", out value))
        {
            this.StabilityGlue = int.Parse(value);
        }
        if (this.Properties.Values.TryGetValue("Mass", out value))
        {
            this.Mass = new DataItem<int>(int.Parse(value));
        }
    }

    /// <summary>The material with this id, or null.</summary>
    public static MaterialBlock fromString(string _id)
    {
        MaterialBlock material;
        MaterialBlock.materials.TryGetValue(_id, out material);
        return material;
    }
}
