using System.Collections.Generic;
using System.IO;
using System.Linq;
using RWG2.HubGenerators;
using UnityEngine;

/// <summary>
/// The generator of a generated world: it makes each cell (HubCell) the first time a position of it
/// is asked for, from the world's seed, and saves the towns it made into the save game (hubs.dat),
/// from where they are taken again when the game is loaded.
/// </summary>
public class RandomWorldGenerator
{
    private const int kHubsVersion = 1;

    public static RandomWorldGenerator Instance;

    /// <summary>The biomes by id.</summary>
    public BiomeDefinition[] BiomeDefinitions = new BiomeDefinition[256];

    public BiomeGeneratorFromBiomeCellData biomeProvider;

    public Bezier Bezier = new Bezier();

    private List<BiomeDefinition> surfaceBiomes;
    private Dictionary<long, HubCell> cells = new Dictionary<long, HubCell>();
    private Dictionary<long, HGAbstract> savedHubs = new Dictionary<long, HGAbstract>();

    public RandomWorldGenerator(string _worldDir, string _saveDir, WorldBiomes _biomes, int _seed)
    {
        Instance = this;
        foreach (BiomeDefinition biome in _biomes.GetBiomeMap().Values)
        {
            this.BiomeDefinitions[biome.m_Id] = biome;
        }
        this.surfaceBiomes = _biomes.GetBiomeMap().Values.Where(_b => _b.m_Id != (byte)CustomBN.Cave && _b.m_Id != (byte)CustomBN.Yourland).OrderBy(_b => _b.m_Id).ToList();
        this.biomeProvider = new BiomeGeneratorFromBiomeCellData(_worldDir, _biomes, _seed);
        // A client's copy of a server's world has no save game: its towns are made from the seed.
        string file = _saveDir == null ? null : Path.Combine(_saveDir, "hubs.dat");
        if (file != null && File.Exists(file))
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
            {
                int version = reader.ReadInt32();
                for (int i = reader.ReadInt32(); i > 0; i--)
                {
                    long key = reader.ReadInt64();
                    HGAbstract hub = new HGTown();
                    hub.Read(reader, version);
                    this.savedHubs[key] = hub;
                }
            }
        }
    }

    /// <summary>The cell that holds the position; made now if _bCreate, else null when not made yet.</summary>
    public HubCell GetBiomeCellByWorldPos(int _seed, float _x, float _z, bool _bCreate)
    {
        int cellX = Mathf.FloorToInt(_x / HubCell.Size);
        int cellZ = Mathf.FloorToInt(_z / HubCell.Size);
        long key = WorldChunkCache.MakeChunkKey(cellX, cellZ);
        HubCell cell;
        if (!this.cells.TryGetValue(key, out cell) && _bCreate)
        {
            cell = new HubCell(_seed, cellX, cellZ);
            this.cells[key] = cell;
            cell.Generate(this.surfaceBiomes);
        }
        return cell;
    }

    /// <summary>The town the save game holds for the cell, or null.</summary>
    public HGAbstract GetSavedHub(int _cellX, int _cellZ)
    {
        HGAbstract hub;
        this.savedHubs.TryGetValue(WorldChunkCache.MakeChunkKey(_cellX, _cellZ), out hub);
        return hub;
    }

    /// <summary>Writes the towns of the cells made so far (and those read at start) into the save game.</summary>
    public void Save(string _saveDir)
    {
        foreach (HubCell cell in this.cells.Values.Where(_c => _c.Hub != null))
        {
            this.savedHubs[WorldChunkCache.MakeChunkKey(cell.CellX, cell.CellZ)] = cell.Hub;
        }
        Directory.CreateDirectory(_saveDir);
        using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(_saveDir, "hubs.dat"))))
        {
            writer.Write(kHubsVersion);
            writer.Write(this.savedHubs.Count);
            foreach (KeyValuePair<long, HGAbstract> hub in this.savedHubs)
            {
                writer.Write(hub.Key);
                hub.Value.Write(writer);
            }
        }
    }

    /// <summary>Geometry helpers of path making.</summary>
    public static class XUtils
    {
        public static Vector2 GetLineNormalLeft(Vector2 _a, Vector2 _b)
        {
            return GetLineNormalLeft(_b - _a);
        }

        public static Vector2 GetLineNormalRight(Vector2 _a, Vector2 _b)
        {
            return GetLineNormalRight(_b - _a);
        }

        /// <summary>The unit vector a quarter turn left of the direction.</summary>
        public static Vector2 GetLineNormalLeft(Vector2 _dir)
        {
            return new Vector2(-_dir.y, _dir.x).normalized;
        }

        public static Vector2 GetLineNormalRight(Vector2 _dir)
        {
            return new Vector2(_dir.y, -_dir.x).normalized;
        }
    }
}
