using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

/// <summary>
/// Gives the chunks of a world: a chunk saved in the save game's region files is read from there,
/// any other chunk inside the world's size is made from the world's flat terrain layers
/// (Data/Worlds/&lt;name&gt;/map_info.xml).
/// </summary>
public class ChunkProvider
{
    private RegionFileAccessAbstract regionFileAccess = new RegionFileAccessMultipleChunks();
    private string regionDir;
    private HashSet<long> savedChunks = new HashSet<long>();
    private List<BlockValue> layers = new List<BlockValue>();
    private int worldSize;

    public ChunkProvider(string _worldDir, string _regionDir)
    {
        this.regionDir = _regionDir;
        XmlDocument mapInfo = new XmlDocument();
        mapInfo.Load(Path.Combine(_worldDir, "map_info.xml"));
        this.worldSize = int.Parse(mapInfo.DocumentElement.GetAttribute("size"));
        foreach (XmlElement layer in mapInfo.DocumentElement.GetElementsByTagName("layer"))
        {
            for (int i = int.Parse(layer.GetAttribute("height")); i > 0; i--)
            {
                this.layers.Add(Block.GetBlockValue(layer.GetAttribute("block")));
            }
        }
        if (Directory.Exists(_regionDir) && RegionFileAccessMultipleChunks.NeedsConversation(_regionDir))
        {
            RegionFileAccessMultipleChunks.ConvertChunkFilesToRegionFile(null, _regionDir);
        }
        this.regionFileAccess.ReadDirectory(_regionDir, this.savedChunks);
    }

    /// <summary>The chunk from the save game, else from the terrain; null outside the world.</summary>
    public Chunk RequestChunk(int _x, int _z)
    {
        int half = this.worldSize / (2 * Chunk.kSize);
        if (_x < -half || _x >= half || _z < -half || _z >= half)
        {
            return null;
        }
        Chunk chunk = new Chunk(_x, _z);
        if (this.savedChunks.Contains(WorldChunkCache.MakeChunkKey(_x, _z)))
        {
            Stream stream = this.regionFileAccess.GetInputStream(this.regionDir, _x, _z);
            using (DeflateStream deflate = new DeflateStream(stream, CompressionMode.Decompress, true))
            {
                chunk.load(new BinaryReader(deflate));
            }
            stream.Close();
            return chunk;
        }
        for (int y = 0; y < this.layers.Count; y++)
        {
            bool terrain = Block.list[this.layers[y].type].IsTerrain();
            for (int x = 0; x < Chunk.kSize; x++)
            {
                for (int z = 0; z < Chunk.kSize; z++)
                {
                    chunk.SetBlockRaw(x, y, z, this.layers[y]);
                    chunk.SetDensity(x, y, z, terrain ? MarchingCubes.DensityTerrain : MarchingCubes.DensityAir);
                }
            }
        }
        // A chunk made from the terrain is not in the save game yet.
        chunk.isModified = true;
        return chunk;
    }

    public void SaveChunk(Chunk _chunk)
    {
        Stream stream = this.regionFileAccess.GetOutputStream(this.regionDir, _chunk.X, _chunk.Z);
        using (DeflateStream deflate = new DeflateStream(stream, CompressionMode.Compress, true))
        {
            BinaryWriter writer = new BinaryWriter(deflate);
            _chunk.save(writer);
            writer.Flush();
        }
        stream.Close();
        this.savedChunks.Add(WorldChunkCache.MakeChunkKey(_chunk.X, _chunk.Z));
        _chunk.isModified = false;
    }

    /// <summary>Writes the region headers and closes the region files; they open again on the next use.</summary>
    public void ClearCache()
    {
        this.regionFileAccess.ClearCache();
    }
}
