using System.Collections.Generic;

/// <summary>
/// A biome of biomes.xml: its id, map colour, the blocks and prefabs that decorate it, and its
/// sub-biomes (each with the share of the biome's area it covers).
/// </summary>
public class BiomeDefinition
{
    public byte m_Id;
    public string m_sBiomeName;
    public uint m_uiColor;

    /// <summary>For a sub-biome, the share of its parent's area it covers (0 to 1).</summary>
    public float m_Prob;

    public List<BiomeBlockDecoration> m_DecoBlocks = new List<BiomeBlockDecoration>();
    public List<BiomePrefabDecoration> m_DecoPrefabs = new List<BiomePrefabDecoration>();
    public List<BiomeDefinition> subbiomes = new List<BiomeDefinition>();
}
