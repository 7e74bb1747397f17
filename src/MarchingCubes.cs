/// <summary>
/// The density values of the terrain surface: air cells hold positive densities, terrain cells
/// negative ones, and the surface lies where the sign changes.
/// </summary>
public static class MarchingCubes
{
    public const sbyte DensityAir = 127;
    public const sbyte DensityTerrain = -128;
}
