using System.Collections.Generic;
using System.Linq;
using RWG2.HubGenerators;
using RWG2.MathUtils;
using RWG2.PathGenerators;
using UnityEngine;

/// <summary>
/// A square cell of a generated world, made from the world's seed: its biome, caves, paths (a
/// river, a town's streets) and, in a town cell, its hub with the hub's path nodes and lots.
/// </summary>
public class HubCell
{
    /// <summary>Blocks along each side of a cell.</summary>
    public const int Size = 128;

    public enum LotType
    {
        Residential
    }

    public enum TownshipType
    {
        Town
    }

    public enum SocketType
    {
        None,
        Hub,
        HubEdge
    }

    /// <summary>A plot of a hub: its area and kind.</summary>
    public struct Lot
    {
        public Rect Area;
        public LotType Type;

        public Vector2 Center
        {
            get { return this.Area.center; }
        }
    }

    /// <summary>A point of a hub's path-node grid: what it joins and its height above the base.</summary>
    public struct HubPathNode
    {
        public SocketType SocketTypeMain;
        public short Height;
        public int IndexX;
        public int IndexY;
    }

    public class PathNodeData
    {
        public int HubPathNodeDistance = 16;
    }

    /// <summary>The size range of a township (in blocks) and its streets' radius and material.</summary>
    public class Rule
    {
        public Vector2 WidthMinMax = new Vector2(40f, 56f);
        public Vector2 HeightMinMax = new Vector2(40f, 56f);
        public int PathRadius = 2;
        public BlockValue PathMaterial = Block.GetBlockValue("terrGravel");
    }

    /// <summary>The nearest path to a point: the squared distance, the segment and whether the point lies past its ends.</summary>
    public struct PathInfo
    {
        public bool HasData;
        public float distance;
        public PathAbstract path;
        public int pathPointAIndex;
        public int pathPointBIndex;
        public bool pointIsOnPointA;
        public bool pointIsOnPointB;
    }

    public int CellX;
    public int CellZ;
    public BiomeDefinition Biome;
    public Rule HubRule = new Rule();
    public PathNodeData HubPathNodeData = new PathNodeData();
    public HGAbstract Hub;
    public RWG2.HubCellData Data;

    private int seed;
    private Dictionary<long, HubPathNode> pathNodes = new Dictionary<long, HubPathNode>();

    public HubCell(int _seed, int _cellX, int _cellZ)
    {
        this.seed = _seed;
        this.CellX = _cellX;
        this.CellZ = _cellZ;
        this.Data.SetPaths(Enumerable.Empty<PathAbstract>().GetEnumerator());
        this.Data.SetLots(Enumerable.Empty<Lot>().GetEnumerator());
        this.Data.Caves = new CaveAbstract[0];
    }

    /// <summary>The centre of the cell that holds the column.</summary>
    public static Vector2 GetCellCenter(int _x, int _z)
    {
        return new Vector2((Mathf.FloorToInt((float)_x / Size) + 0.5f) * Size, (Mathf.FloorToInt((float)_z / Size) + 0.5f) * Size);
    }

    /// <summary>
    /// Picks the biome (the world's biome map's, else one of the surface biomes), the caves, the
    /// hub (half of the cells hold a town; a town saved with the world keeps its place and height)
    /// and a river that keeps clear of the town.
    /// </summary>
    public void Generate(IList<BiomeDefinition> _surfaceBiomes)
    {
        System.Random rand = Utils.RandomFromSeedOnPos(this.CellX, this.CellZ, this.seed);
        this.Biome = RandomWorldGenerator.Instance.biomeProvider.GetBiomeOfCell(this.CellX, this.CellZ) ?? _surfaceBiomes[rand.Next(_surfaceBiomes.Count)];
        List<CaveAbstract> caves = new List<CaveAbstract>();
        for (int i = rand.Next(0, 3); i > 0; i--)
        {
            Vector3 start = new Vector3(this.CellX * Size + rand.Next(24, Size - 24), rand.Next(20, TerrainFromBiomeCellData.BaseHeight - 16), this.CellZ * Size + rand.Next(24, Size - 24));
            caves.Add(rand.Next(2) == 0 ? (CaveAbstract)new CaveGrotto(start, this, 0) : new PathCave(start, this, 0));
        }
        this.Data.Caves = caves.ToArray();
        List<PathAbstract> paths = new List<PathAbstract>();
        if (rand.NextDouble() < 0.5)
        {
            Vector2 center = new Vector2((this.CellX + 0.5f) * Size, (this.CellZ + 0.5f) * Size);
            HGTown town = new HGTown(this, center, this.seed + rand.Next(), new RNG(rand.Next()));
            HGAbstract saved = RandomWorldGenerator.Instance.GetSavedHub(this.CellX, this.CellZ);
            if (saved != null)
            {
                town.BoundingBox = saved.BoundingBox;
                town.Height = saved.Height;
                town.UpdatePathNodes();
                town.LayOut();
            }
            else
            {
                town.Init();
            }
            this.Hub = town;
            paths.AddRange(this.Hub.GetPaths());
            this.Data.SetLots(this.Hub.GetLots().GetEnumerator());
            this.Data.Hub = new RWG2.HubCellData.HubData { Name = this.Hub.GetHubName(), Bounds = this.Hub.BoundingBox };
        }
        this.Data.SetPaths(paths.GetEnumerator());
        if (rand.NextDouble() < 0.5)
        {
            PathRiver river = new PathRiver(new Vector2(this.CellX * Size, this.CellZ * Size + rand.Next(16, Size - 16)), new Vector2((this.CellX + 1) * Size - 1, this.CellZ * Size + rand.Next(16, Size - 16)), this, Block.GetBlockValue("terrWater"));
            if (this.Hub == null || !river.Overlaps(this.Hub.BoundingBox))
            {
                paths.Add(river);
                this.Data.SetPaths(paths.GetEnumerator());
            }
        }
    }

    public HubPathNode GetHubPathNodeByWorldPos(int _x, int _z)
    {
        int ix = Mathf.FloorToInt((float)_x / this.HubPathNodeData.HubPathNodeDistance);
        int iy = Mathf.FloorToInt((float)_z / this.HubPathNodeData.HubPathNodeDistance);
        HubPathNode node;
        if (!this.pathNodes.TryGetValue(WorldChunkCache.MakeChunkKey(ix, iy), out node))
        {
            node = new HubPathNode { IndexX = ix, IndexY = iy };
        }
        return node;
    }

    public void SetHubPathNodeByGridPos(HubPathNode _node, int _indexX, int _indexY)
    {
        this.pathNodes[WorldChunkCache.MakeChunkKey(_indexX, _indexY)] = _node;
    }

    /// <summary>The caves (with their branches when _bWithChildren) that reach the column, the highest first.</summary>
    public List<CaveAbstract> GetCavesTopDown(Vector2 _pos, bool _bWithChildren)
    {
        List<CaveAbstract> result = new List<CaveAbstract>();
        Stack<CaveAbstract> open = new Stack<CaveAbstract>(this.Data.Caves);
        while (open.Count > 0)
        {
            CaveAbstract cave = open.Pop();
            if (cave.BoundingBox.Contains(_pos))
            {
                result.Add(cave);
            }
            if (_bWithChildren)
            {
                cave.children.ForEach(open.Push);
            }
        }
        return result.OrderByDescending(_c => _c.Top).ToList();
    }

    /// <summary>The floor heights of the caves' points that lie over the chunk whose first column is at _chunkX, _chunkZ.</summary>
    public List<int> GetCaveDecoPositions(int _chunkX, int _chunkZ, List<CaveAbstract> _caves)
    {
        List<int> result = new List<int>();
        Rect chunkArea = new Rect(_chunkX, _chunkZ, Chunk.kSize, Chunk.kSize);
        foreach (CaveAbstract cave in _caves)
        {
            foreach (PathPoint3D point in cave.Points)
            {
                int floor = Mathf.CeilToInt(point.Point.y - Mathf.Sqrt(point.RadiusSqr));
                if (chunkArea.Contains(new Vector2(point.Point.x, point.Point.z)) && !result.Contains(floor))
                {
                    result.Add(floor);
                }
            }
        }
        return result;
    }

    /// <summary>The hub's street material on a lot of the hub (the lot is given out), air elsewhere.</summary>
    public BlockValue GetBlockValueOnLot(Vector2 _pos, out Lot _lot)
    {
        foreach (Lot lot in this.Data.GetLotsAt(Mathf.FloorToInt(_pos.x), Mathf.FloorToInt(_pos.y)))
        {
            _lot = lot;
            return this.HubRule.PathMaterial;
        }
        _lot = default(Lot);
        return BlockValue.Air;
    }

    /// <summary>The nearest of the paths whose bounds hold the point (only those it lies on, with _bOnlyOnPath).</summary>
    public PathInfo GetPathInfoFromPoint(Vector2 _pos, bool _bOnlyOnPath)
    {
        PathInfo info = new PathInfo { distance = float.MaxValue };
        foreach (PathAbstract path in this.Data.GetPathsAt(Mathf.FloorToInt(_pos.x), Mathf.FloorToInt(_pos.y)))
        {
            for (int i = 0; i < path.Points.Count - 1; i++)
            {
                Vector2 a = path.Points[i].Point;
                Vector2 ab = path.Points[i + 1].Point - a;
                float t = ab.sqrMagnitude > 0f ? Vector2.Dot(_pos - a, ab) / ab.sqrMagnitude : 0f;
                float distance = (a + ab * Mathf.Clamp01(t) - _pos).sqrMagnitude;
                if (distance < info.distance && (!_bOnlyOnPath || distance <= path.RadiusSqr))
                {
                    info = new PathInfo { HasData = true, distance = distance, path = path, pathPointAIndex = i, pathPointBIndex = i + 1, pointIsOnPointA = t <= 0f, pointIsOnPointB = t >= 1f };
                }
            }
        }
        return info;
    }
}
