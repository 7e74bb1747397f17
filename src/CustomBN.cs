/// <summary>
/// The ids of the biomes that generation uses beside the surface biomes (biomes.xml): the cave
/// floors' and the cave ceilings'.
/// </summary>
public enum CustomBN : byte
{
    Cave = 10,
    Yourland = 11
}
