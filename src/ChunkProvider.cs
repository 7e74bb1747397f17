using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;
using UnityEngine;

/// <summary>
/// Gives the chunks of a world: a chunk saved in the save game's region files is read from there,
/// any other chunk inside the world's size is made from the world's flat terrain layers
/// (Data/Worlds/&lt;name&gt;/map_info.xml), or, for a generated world (generated="true" and a seed
/// in map_info.xml), by the world generator: the terrain of the chunk and of its +X, +Z and
/// diagonal neighbours, then the registered decorators on the chunk, then the biome's deco blocks.
/// The biomes come from Data/Config/biomes.xml, the prefabs from Data/Prefabs.
/// </summary>
public class ChunkProvider
{
    private RegionFileAccessAbstract regionFileAccess = new RegionFileAccessMultipleChunks();
    private string regionDir;
    private HashSet<long> savedChunks = new HashSet<long>();
    private List<BlockValue> layers = new List<BlockValue>();
    private int worldSize;
    private World world;

    /// <summary>The generator of a generated world, else null.</summary>
    public RandomWorldGenerator Generator;

    /// <summary>The world's width and depth in blocks, centred on 0.</summary>
    public int WorldSize
    {
        get { return this.worldSize; }
    }

    private TerrainFromBiomeCellData terrain;
    private List<IWorldDecorator> decorators = new List<IWorldDecorator>();
    private Dictionary<long, Chunk> generatedChunks = new Dictionary<long, Chunk>();
    private DynamicPrefabDecorator prefabDecorator;

    /// <summary>The prefabs a generated world places; null for a flat world.</summary>
    public DynamicPrefabDecorator GetDynamicPrefabDecorator()
    {
        return this.prefabDecorator;
    }

    public ChunkProvider(World _world, string _worldDir, string _regionDir)
    {
        this.world = _world;
        this.regionDir = _regionDir;
        XmlDocument mapInfo = new XmlDocument();
        mapInfo.Load(Path.Combine(_worldDir, "map_info.xml"));
        this.worldSize = int.Parse(mapInfo.DocumentElement.GetAttribute("size"));
        if (mapInfo.DocumentElement.GetAttribute("generated") == "true")
        {
            _world.Seed = int.Parse(mapInfo.DocumentElement.GetAttribute("seed"));
            XmlDocument biomes = new XmlDocument();
            biomes.Load(Path.Combine(Path.Combine(Application.dataPath, "Config"), "biomes.xml"));
            _world.Biomes = new WorldBiomes(biomes);
            this.Generator = new RandomWorldGenerator(_worldDir, Path.GetDirectoryName(_regionDir), _world.Biomes, _world.Seed);
            this.terrain = new TerrainFromBiomeCellData(_world);
            DynamicPrefabDecorator prefabs = new DynamicPrefabDecorator(Path.Combine(Application.dataPath, "Prefabs"));
            this.prefabDecorator = prefabs;
            this.decorators.Add(new WorldDecoratorFromBiomeCellData(this.Generator.biomeProvider, prefabs));
            WorldDecoratorPOIFromImage poiDecorator = new WorldDecoratorPOIFromImage(mapInfo.DocumentElement.GetAttribute("name"), prefabs);
            if (poiDecorator.m_Poi != null)
            {
                this.decorators.Add(poiDecorator);
            }
            Log.Out("Generated world, seed {0}", _world.Seed);
        }
        foreach (XmlElement layer in mapInfo.DocumentElement.GetElementsByTagName("layer"))
        {
            for (int i = int.Parse(layer.GetAttribute("height")); i > 0; i--)
            {
                this.layers.Add(Block.GetBlockValue(layer.GetAttribute("block")));
            }
        }
        if (Directory.Exists(_regionDir) && RegionFileAccessMultipleChunks.NeedsConversion(_regionDir))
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
        if (this.Generator != null)
        {
            chunk = this.GetGeneratedChunk(_x, _z);
            foreach (IWorldDecorator decorator in this.decorators)
            {
                decorator.DecorateChunkOverlapping(this.world, chunk, this.GetGeneratedChunk(_x + 1, _z), this.GetGeneratedChunk(_x, _z + 1), this.GetGeneratedChunk(_x + 1, _z + 1), this.world.Seed);
            }
            this.terrain.FillDecoration(chunk);
            chunk.isModified = true;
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

    /// <summary>The generated world's chunk with its terrain made (and what decoration wrote into it so far).</summary>
    public Chunk GetGeneratedChunk(int _x, int _z)
    {
        long key = WorldChunkCache.MakeChunkKey(_x, _z);
        Chunk chunk;
        if (!this.generatedChunks.TryGetValue(key, out chunk))
        {
            chunk = new Chunk(_x, _z);
            this.terrain.GenerateTerrain(chunk);
            this.generatedChunks[key] = chunk;
        }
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
