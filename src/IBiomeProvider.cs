/// <summary>
/// Gives the biome at each world position of a generated world.
/// </summary>
public interface IBiomeProvider
{
    /// <summary>The biome at the column; _normDist is how far it lies from its biome area's centre (0 to 1).</summary>
    BiomeDefinition GetBiomeAt(int _x, int _z, out float _normDist);

    /// <summary>The index of the biome's sub-biome at the position, or -1 for none.</summary>
    int GetSubBiomeIdxAt(BiomeDefinition _biome, int _x, int _y, int _z, float _normDist);
}
