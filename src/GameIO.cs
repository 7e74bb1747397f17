using System.IO;
using UnityEngine;

/// <summary>
/// Where the game keeps its files: the worlds it ships, and the save games the running game writes.
/// </summary>
public static class GameIO
{
    /// <summary>A region file's path: {0} the region folder, {1} region x, {2} region z, {3} the extension.</summary>
    public static string saveRegionDirectory = "{0}/r.{1}.{2}{3}";

    /// <summary>The folder of the named world under Data/Worlds.</summary>
    public static string GetWorldDir(string _worldName)
    {
        return Path.Combine(Path.Combine(Application.dataPath, "Worlds"), _worldName);
    }

    /// <summary>The save game of the given world and game name.</summary>
    public static string GetSaveGameDir(string _worldName, string _gameName)
    {
        return Path.Combine(Path.Combine(Path.Combine(Application.persistentDataPath, "Saves"), _worldName), _gameName);
    }
}
