using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using RWG2.HubGenerators;
using RWG2.PathGenerators;
using UnityEngine;
using Xunit;

public class WorldGenTests
{
    private static World Start(string _gameName)
    {
        TestWorld.StartDedicated(TestWorld.Config("TelnetEnabled", "false", "GameWorld", "Valley", "GameName", _gameName));
        return GameManager.Instance.World;
    }

    /// <summary>The chunk that holds the column, loaded as the game loads chunks around an observer.</summary>
    private static Chunk Load(World _world, float _x, float _z)
    {
        GameManager.Instance.AddChunkObserver(new Vector3(_x, 0f, _z), false, 1, -1);
        return _world.GetChunkFromWorldPos(Mathf.FloorToInt(_x), 0, Mathf.FloorToInt(_z));
    }

    private static IEnumerable<HubCell> Cells(World _world)
    {
        for (int x = -256; x < 256; x += HubCell.Size)
        {
            for (int z = -256; z < 256; z += HubCell.Size)
            {
                yield return RandomWorldGenerator.Instance.GetBiomeCellByWorldPos(_world.Seed, x, z, true);
            }
        }
    }

    [Fact]
    public void GeneratedWorldGivesTheSameChunkForTheSameSeed()
    {
        TestWorld.UseTempDataPath();
        World world = Start("First");
        Assert.Equal(20190, world.Seed);
        Chunk first = world.GetChunkFromWorldPos(5, 0, 5);
        uint[] blocks = Enumerable.Range(0, 16 * 256 * 16).Select(_i => first.GetBlock(_i % 16, _i / 256, _i / 16 % 16).rawData).ToArray();
        Assert.True(Enumerable.Range(0, 256).Select(_i => first.GetTerrainHeight(_i % 16, _i / 16)).Distinct().Count() > 1);
        TestWorld.Stop();

        Chunk second = Start("Second").GetChunkFromWorldPos(5, 0, 5);
        Assert.Equal(blocks, Enumerable.Range(0, 16 * 256 * 16).Select(_i => second.GetBlock(_i % 16, _i / 256, _i / 16 % 16).rawData).ToArray());
        TestWorld.Stop();
    }

    [Fact]
    public void CaveCellHasAirWhereItsCaveRuns()
    {
        TestWorld.UseTempDataPath();
        World world = Start("Caves");
        List<CaveAbstract> caves = Cells(world).SelectMany(_c => _c.Data.Caves).ToList();
        Assert.Contains(caves, _c => _c is CaveGrotto);
        foreach (CaveAbstract cave in caves)
        {
            Vector3 point = cave.Points[cave.Points.Count / 2].Point;
            Load(world, point.x, point.z);
            Assert.True(world.GetBlock(new Vector3i(point)).isair);
            Assert.True(world.GetBlock(Mathf.FloorToInt(point.x), 0, Mathf.FloorToInt(point.z)).Block.IsTerrain());
        }
        TestWorld.Stop();
    }

    [Fact]
    public void TownLotsAndStreetsLieOnFlattenedTerrainAndTheTownIsSaved()
    {
        string data = TestWorld.UseTempDataPath();
        World world = Start("Town");
        HubCell cell = Cells(world).First(_c => _c.Hub != null);
        HGAbstract town = cell.Hub;
        Assert.NotEmpty(town.GetLots());
        Assert.NotEmpty(town.GetPaths());
        foreach (HubCell.Lot lot in town.GetLots())
        {
            Assert.True(town.BoundingBox.Contains(lot.Area.min) && town.BoundingBox.Contains(lot.Area.max));
            Chunk chunk = Load(world, lot.Center.x, lot.Center.y);
            Assert.Equal(town.Height, chunk.GetTerrainHeight(World.toBlockXZ(Mathf.FloorToInt(lot.Center.x)), World.toBlockXZ(Mathf.FloorToInt(lot.Center.y))));
        }
        foreach (PathAbstract street in town.GetPaths())
        {
            Vector2 middle = (street.Points[0].Point + street.Points[street.Points.Count - 1].Point) / 2f;
            Assert.Equal(PathType.Street, street.Type);
            Chunk chunk = Load(world, middle.x, middle.y);
            int height = chunk.GetTerrainHeight(World.toBlockXZ(Mathf.FloorToInt(middle.x)), World.toBlockXZ(Mathf.FloorToInt(middle.y)));
            Assert.Equal(town.Height, height);
            Assert.Equal("terrGravel", chunk.GetBlock(World.toBlockXZ(Mathf.FloorToInt(middle.x)), height, World.toBlockXZ(Mathf.FloorToInt(middle.y))).Block.GetBlockName());
        }
        TestWorld.Stop();

        using (BinaryReader reader = new BinaryReader(File.OpenRead(Path.Combine(data, "..", "UserData", "Saves", "Valley", "Town", "hubs.dat"))))
        {
            int version = reader.ReadInt32();
            Dictionary<long, HGAbstract> saved = new Dictionary<long, HGAbstract>();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                long key = reader.ReadInt64();
                saved[key] = new HGTown();
                saved[key].Read(reader, version);
            }
            HGAbstract back = saved[WorldChunkCache.MakeChunkKey(cell.CellX, cell.CellZ)];
            Assert.Equal(town.BoundingBox, back.BoundingBox);
            Assert.Equal(town.Height, back.Height);
        }
    }

    [Fact]
    public void DecoBlocksStandOnlyWhereTheirBiomeAllowsThem()
    {
        TestWorld.UseTempDataPath();
        World world = Start("Deco");
        HashSet<int> decoTypes = new HashSet<int>(world.Biomes.GetBiomeMap().Values.SelectMany(_b => _b.m_DecoBlocks.Concat(_b.subbiomes.SelectMany(_s => _s.m_DecoBlocks))).Select(_d => _d.m_BlockValue.type));
        int placed = 0;
        for (int x = -32; x < 48; x++)
        {
            for (int z = -32; z < 48; z++)
            {
                int border = Math.Min(Math.Abs(x % HubCell.Size), Math.Abs(z % HubCell.Size));
                Chunk chunk = world.GetChunkFromWorldPos(x, 0, z);
                int top = chunk.GetTerrainHeight(World.toBlockXZ(x), World.toBlockXZ(z));
                BlockValue deco = chunk.GetBlock(World.toBlockXZ(x), top + 1, World.toBlockXZ(z));
                if (border < 4 || !decoTypes.Contains(deco.type))
                {
                    continue;
                }
                placed++;
                float normDist;
                BiomeDefinition biome = RandomWorldGenerator.Instance.biomeProvider.GetBiomeAt(x, z, out normDist);
                Assert.Contains(deco.type, biome.m_DecoBlocks.Concat(biome.subbiomes.SelectMany(_s => _s.m_DecoBlocks)).Select(_d => _d.m_BlockValue.type));
                if (deco.Block.blockMaterial.IsPlant)
                {
                    Assert.True(chunk.GetBlock(World.toBlockXZ(x), top, World.toBlockXZ(z)).Block.blockMaterial.FertileLevel > 0);
                }
            }
        }
        Assert.True(placed > 100);
        TestWorld.Stop();
    }
}
