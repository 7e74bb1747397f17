using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// How chunks are kept on disk: one file per chunk, or many chunks per region file.
/// </summary>
public abstract class RegionFileAccessAbstract
{
    /// <summary>Adds the key of each chunk stored in the folder.</summary>
    public abstract void ReadDirectory(string _dir, HashSet<long> _chunksList);

    public abstract Stream GetOutputStream(string _dir, int _chunkX, int _chunkZ);

    public abstract Stream GetInputStream(string _dir, int _chunkX, int _chunkZ);

    public abstract void Remove(string _dir, int _chunkX, int _chunkZ);

    public abstract void Close();

    public abstract void ClearCache();

    public abstract void ClearCache(Vector2[] _positionsToSkip);

    /// <summary>The file name of one chunk in one-file-per-chunk mode.</summary>
    public static string MakeFilename(int _chunkX, int _chunkZ)
    {
        return "c." + _chunkX + "." + _chunkZ + ".7rg";
    }

    /// <summary>The chunk key of a file name that MakeFilename made; false for any other name.</summary>
    public static bool ExtractKey(string _filename, out long _key)
    {
        string[] parts = _filename.Split('.');
        int x = 0;
        int z = 0;
        bool ok = parts.Length == 4 && parts[0] == "c" && int.TryParse(parts[1], out x) && int.TryParse(parts[2], out z);
        _key = WorldChunkCache.MakeChunkKey(x, z);
        return ok;
    }
}
