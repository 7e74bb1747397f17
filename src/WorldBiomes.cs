using System.Collections.Generic;

/// <summary>The biomes of a world, by their id.</summary>
public class WorldBiomes
{
    private Dictionary<uint, BiomeDefinition> biomeMap = new Dictionary<uint, BiomeDefinition>();

    public Dictionary<uint, BiomeDefinition> GetBiomeMap()
    {
        return this.biomeMap;
    }
}
