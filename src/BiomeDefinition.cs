/// <summary>One biome of a world.</summary>
public class BiomeDefinition
{
}
