/// <summary>
/// Fixed values of the game.
/// </summary>
public static class Constants
{
    public const string cVersion = "1.0.0 (b1)";
    public const string cCompatibilityVersion = "1.0";
    public const int cItemMaxQuality = 600;
    /// <summary>How long, in seconds, an enemy remembers what it sensed.</summary>
    public const int cEnemySenseMemory = 60;
    public const float cDefaultCameraFieldOfView = 65f;
    public static readonly bool IsWebPlayer = false;
    /// <summary>The block a prefab's cells hold where the terrain is to fill them (terrainFiller, id 27 in blocks.xml).</summary>
    public static readonly BlockValue cTerrainFillerBlockValue = new BlockValue(27u);
}
