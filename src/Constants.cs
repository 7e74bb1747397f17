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
}
