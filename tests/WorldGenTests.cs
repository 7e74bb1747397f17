/*
 * Checks world generation on a dedicated server started on the Valley world, and the generator,
 * decorator, filler and river classes on their own. Each test first copies the shipped data into a
 * fresh temporary folder, so that every game starts without a save; tests that start a second game
 * stop the first one before it. Cells lists the biome cells around the origin for the town and
 * cave tests. Flat, Decorate and countAbove build hand-made chunks and count what lands on them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using RWG2.HubGenerators;
using RWG2.PathGenerators;
using UnityEngine;
using Xunit;

public class WorldGenTests : WorldTestClass
{
    private static World Start(string _gameName)
    {
        // Telnet is turned off, and the Valley world is chosen in the settings; each test gives
        // its own game name, so its save folder is separate.
        TestWorld.StartDedicated(TestWorld.Config("TelnetEnabled", "false", "GameWorld", "Valley", "GameName", _gameName));
        return GameManager.Instance.World;
    }

    /// <summary>The chunk that holds the column, loaded as the game loads chunks around an observer.</summary>
    private static Chunk Load(World _world, float _x, float _z)
    {
        // The three trailing arguments are passed as given; the chunk is read back right after the
        // call.
        GameManager.Instance.AddChunkObserver(new Vector3(_x, 0f, _z), false, 1, -1);
        return _world.GetChunkFromWorldPos(Mathf.FloorToInt(_x), 0, Mathf.FloorToInt(_z));
    }

    private static IEnumerable<HubCell> Cells(World _world)
    {
        // This walks a square from -256 to 255 on both axes, one step per cell, so every cell
        // overlapping that square is returned once.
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
        // Flattens the whole chunk into one array. i % kSize is x, i / 256 is the layer y, and i /
        // kSize % kSize is z, so one layer holds 256 columns.
        uint[] blocks = Enumerable.Range(0, Chunk.kSize * Chunk.kHeight * Chunk.kSize).Select(_i => first.GetBlock(_i % Chunk.kSize, _i / 256, _i / Chunk.kSize % Chunk.kSize).rawData).ToArray();
        // Guards against a trivial pass: the terrain of the first chunk must have more than one
        // height, so that the second world cannot match it merely by being flat.
        Assert.True(Enumerable.Range(0, 256).Select(_i => first.GetTerrainHeight(_i % Chunk.kSize, _i / Chunk.kSize)).Distinct().Count() > 1);
        TestWorld.Stop();

        // A new game name means the second world has no save to load, so its chunk is generated
        // again from the same world seed.
        Chunk second = Start("Second").GetChunkFromWorldPos(5, 0, 5);
        Assert.Equal(blocks, Enumerable.Range(0, Chunk.kSize * Chunk.kHeight * Chunk.kSize).Select(_i => second.GetBlock(_i % Chunk.kSize, _i / 256, _i / Chunk.kSize % Chunk.kSize).rawData).ToArray());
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
            // Tests only the middle point of each cave's point list. The block there must be air,
            // while the bottom layer (y = 0) of the same column must still be terrain.
            Vector3 point = cave.Points[cave.Points.Count / 2].Point;
            Load(world, point.x, point.z);
            Assert.True(world.GetBlock(new Vector3i(point)).isair);
            Assert.True(world.GetBlock(Mathf.FloorToInt(point.x), 0, Mathf.FloorToInt(point.z)).Block.IsTerrain());
        }
    }

    [Fact]
    public void TownLotsAndStreetsLieOnFlattenedTerrainAndTheTownIsSaved()
    {
        string data = TestWorld.UseTempDataPath();
        World world = Start("Town");
        // First throws when none of the listed cells has a hub, so the test needs at least one
        // town near the origin.
        HubCell cell = Cells(world).First(_c => _c.Hub != null);
        HGAbstract town = cell.Hub;
        Assert.NotEmpty(town.GetLots());
        Assert.NotEmpty(town.GetPaths());
        foreach (HubCell.Lot lot in town.GetLots())
        {
            Assert.True(town.BoundingBox.Contains(lot.Area.min) && town.BoundingBox.Contains(lot.Area.max));
            Chunk chunk = Load(world, lot.Center.x, lot.Center.y);
            // A lot's Center is 2D: its y is the world z. World.toBlockXZ turns the world
            // coordinate into the column within the chunk.
            Assert.Equal(town.Height, chunk.GetTerrainHeight(World.toBlockXZ(Mathf.FloorToInt(lot.Center.x)), World.toBlockXZ(Mathf.FloorToInt(lot.Center.y))));
        }
        foreach (PathAbstract street in town.GetPaths())
        {
            // Uses the average of the street's first and last points. That spot must sit at the
            // town height with terrGravel as its top block.
            Vector2 middle = (street.Points[0].Point + street.Points[street.Points.Count - 1].Point) / 2f;
            Assert.Equal(PathType.Street, street.Type);
            Chunk chunk = Load(world, middle.x, middle.y);
            int height = chunk.GetTerrainHeight(World.toBlockXZ(Mathf.FloorToInt(middle.x)), World.toBlockXZ(Mathf.FloorToInt(middle.y)));
            Assert.Equal(town.Height, height);
            Assert.Equal("terrGravel", chunk.GetBlock(World.toBlockXZ(Mathf.FloorToInt(middle.x)), height, World.toBlockXZ(Mathf.FloorToInt(middle.y))).Block.GetBlockName());
        }
        // Stopping the game writes the save, which the check below reads.
        TestWorld.Stop();

        // The save folder sits in UserData beside the temporary Data folder. hubs.dat holds a
        // format version, a count, and then that many pairs of a 64-bit key and a hub. Each entry
        // is read as an HGTown with that version.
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
            // Hubs are keyed by MakeChunkKey of their cell's CellX and CellZ.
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
        // Gathers every block type that any biome or sub-biome lists as decoration. The top blocks
        // of the scanned columns are counted only when they belong to this set.
        HashSet<int> decoTypes = new HashSet<int>(world.Biomes.GetBiomeMap().Values.SelectMany(_b => _b.m_DecoBlocks.Concat(_b.subbiomes.SelectMany(_s => _s.m_DecoBlocks))).Select(_d => _d.m_BlockValue.type));
        int placed = 0;
        for (int x = -32; x < 48; x++)
        {
            for (int z = -32; z < 48; z++)
            {
                // Skips columns that lie fewer than 4 blocks past a multiple of HubCell.Size on
                // either axis, measured by the absolute remainder; for example x = 2 or x = -2
                // gives 2, so that column is skipped.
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
                // Plants must also stand on a block whose material has a FertileLevel above zero.
                if (deco.Block.blockMaterial.IsPlant)
                {
                    Assert.True(chunk.GetBlock(World.toBlockXZ(x), top, World.toBlockXZ(z)).Block.blockMaterial.FertileLevel > 0);
                }
            }
        }
        // Makes sure the scan checked a real number of deco blocks, so it cannot pass with nothing
        // placed.
        Assert.True(placed > 100);
    }

    /// <summary>A biome provider that gives one biome everywhere, without sub-biomes.</summary>
    private class OneBiome : IBiomeProvider
    {
        public BiomeDefinition Biome;

        public BiomeDefinition GetBiomeAt(int _x, int _z, out float _normDist)
        {
            _normDist = 0f;
            return this.Biome;
        }

        public int GetSubBiomeIdxAt(BiomeDefinition _biome, int _x, int _y, int _z, float _normDist)
        {
            return -1;
        }
    }

    private static Chunk Flat(int _x, int _z, Func<int, string> _topOfColumnX)
    {
        Chunk chunk = new Chunk(_x, _z);
        for (int i = 0; i < Chunk.kSize * 61 * Chunk.kSize; i++)
        {
            // Layers 0 to 59 are terrStone. Layer 60 takes the block that _topOfColumnX names for
            // the column's x, so the ground surface is at y = 60 and decoration lands at y = 61.
            chunk.SetBlockRaw(i % Chunk.kSize, i / 256, i / Chunk.kSize % Chunk.kSize, Block.GetBlockValue(i / 256 == 60 ? _topOfColumnX(i % Chunk.kSize) : "terrStone"));
        }
        return chunk;
    }

    /// <summary>Decorates a flat chunk of a cell without town or paths with one deco block of probability 1; the +X neighbour's columns from 1 on take only what _neighbour allows.</summary>
    private static Chunk Decorate(World _world, string _deco, Func<int, string> _top, int _firstFreeX, EnumDecoAllowed _neighbour)
    {
        // Takes the first cell along z = 0, for i from 8 to 71, that has no hub and no paths;
        // First throws if there is none. The biome under id 200 is replaced on each call.
        HubCell cell = Enumerable.Range(8, 64).Select(_i => RandomWorldGenerator.Instance.GetBiomeCellByWorldPos(_world.Seed, _i * HubCell.Size, 0, true)).First(_c => _c.Hub == null && _c.Data.Paths.Length == 0);
        BiomeDefinition biome = new BiomeDefinition { m_Id = 200 };
        biome.m_DecoBlocks.Add(new BiomeBlockDecoration { m_BlockValue = Block.GetBlockValue(_deco), m_Prob = 1.0 });
        RandomWorldGenerator.Instance.BiomeDefinitions[200] = biome;
        // Turns the cell's CellX, times HubCell.Size, into a chunk index and moves 3 chunks
        // further along +X. The chunk is at (x, 3) and its neighbours are at x + 1 and at z = 4.
        int x = cell.CellX * HubCell.Size / Chunk.kSize + 3;
        Chunk chunk = Flat(x, 3, _top);
        Chunk neighbour = Flat(x + 1, 3, _top);
        for (int i = 0; i < 256; i++)
        {
            // Columns below _firstFreeX in the decorated chunk allow no deco at all. In the
            // neighbour, every column except column 0 gets _neighbour's setting.
            if (i % Chunk.kSize < _firstFreeX)
            {
                chunk.SetDecoAllowedAt(i % Chunk.kSize, i / Chunk.kSize, EnumDecoAllowed.NoBigNoSmall);
            }
            if (i % Chunk.kSize > 0)
            {
                neighbour.SetDecoAllowedAt(i % Chunk.kSize, i / Chunk.kSize, _neighbour);
            }
        }
        new WorldDecoratorFromBiomeCellData(new OneBiome { Biome = biome }, null).DecorateChunkOverlapping(_world, chunk, neighbour, Flat(x, 4, _top), Flat(x + 1, 4, _top), _world.Seed);
        return chunk;
    }

    private static int countAbove(Chunk _chunk, string _block, Func<int, bool> _columnX)
    {
        // Counts, in layer 61 just above Flat's surface, the columns whose x passes _columnX and
        // whose block there is the named one.
        return Enumerable.Range(0, 256).Count(_i => _columnX(_i % Chunk.kSize) && _chunk.GetBlock(_i % Chunk.kSize, 61, _i / Chunk.kSize).type == Block.GetBlockValue(_block).type);
    }

    [Fact]
    public void DecoratorPutsPlantsOnFertileGroundAndChecksTheNeighboursOwnColumns()
    {
        TestWorld.UseTempDataPath();
        World world = Start("PlantsAndTrees");
        Chunk half = Decorate(world, "plantGrass", _x => _x < 8 ? "terrStone" : "terrGrass", 0, EnumDecoAllowed.Everything);
        // Half of the columns are stone and half are grass: grass may grow only on the grass half,
        // and more than 100 times there.
        Assert.Equal(0, countAbove(half, "plantGrass", _x => _x < 8));
        Assert.True(countAbove(half, "plantGrass", _x => _x >= 8) > 100);

        // From column 13 a tree of radius 2 reaches the neighbour's columns 0 and 1.
        Assert.True(countAbove(Decorate(world, "treeOak", _x => "terrGrass", 13, EnumDecoAllowed.Everything), "treeOak", _x => true) > 0);
        Assert.Equal(0, countAbove(Decorate(world, "treeOak", _x => "terrGrass", 13, EnumDecoAllowed.Nothing), "treeOak", _x => true));
    }

    [Fact]
    public void FillerPlacesNoMoreClustersThanItsTarget()
    {
        string data = TestWorld.UseTempDataPath();
        // The filler test needs the static block data loaded, but no world.
        StaticDataLoader.LoadAll(Path.Combine(data, "Config"));
        XmlDocument xml = new XmlDocument();
        xml.LoadXml("<w><biome id='1' name='a' color='1'><block name='rockSmall' prob='0.005' /></biome><biome id='2' name='b' color='2'><block name='rockSmall' prob='0.05' /></biome></w>");
        foreach (int color in new[] { 1, 2 })
        {
            Chunk chunk = Flat(0, 0, _x => "terrGrass");
            // A fixed seed of 3 makes the result repeat from run to run. Colors 1 and 2 select the
            // two biomes of the XML.
            WorldBlockFiller filler = new WorldBlockFiller(color, null, new System.Random(3), new WorldBiomes(xml));
            filler.resetBlockInformation();
            for (int i = 0; i < 100; i++)
            {
                // Marks a 10 by 10 patch at height 60 for filling; for example, i = 37 marks x 7,
                // z 3.
                filler.setBlockToFill(i % 10, 0, i / 10, 60);
            }
            filler.fillChunk(chunk);
            int count = countAbove(chunk, "rockSmall", _x => true);
            // The bounds fit 100 marked columns times each probability: 0.5 for biome 1, where
            // none are expected, and 5 for biome 2, which caps the count.
            Assert.True(color == 1 ? count == 0 : count > 0 && count <= 5);
        }
    }

    [Fact]
    public void RiverJigglesToBothSidesNearItsLineAndOverlapsOnlyAlongIt()
    {
        TestWorld.UseTempDataPath();
        Start("River");
        BlockValue water = Block.GetBlockValue("terrWater");
        PathRiver straight = new PathRiver(new Vector2(-50f, 0f), new Vector2(50f, 0f), null, water);
        // The points of a river from x -50 to 50 along y = 0 must stay within 12 of that line and
        // within its x range, and must stray more than 1 to each side.
        Assert.All(straight.Points, _p => Assert.True(Mathf.Abs(_p.Point.y) <= 12f && Mathf.Abs(_p.Point.x) <= 50f));
        Assert.Contains(straight.Points, _p => _p.Point.y > 1f);
        Assert.Contains(straight.Points, _p => _p.Point.y < -1f);

        PathRiver diagonal = new PathRiver(new Vector2(-50f, -50f), new Vector2(50f, 50f), null, water);
        // The diagonal's bounding box takes in the corner (45, -45), yet a 2 by 2 rectangle around
        // that corner, far from the line, must not overlap. So Overlaps goes by the path, not by
        // the box.
        Assert.True(diagonal.Overlaps(new Rect(-2f, -2f, 4f, 4f)));
        Assert.True(diagonal.BoundingBox.Contains(new Vector2(45f, -45f)));
        Assert.False(diagonal.Overlaps(new Rect(44f, -46f, 2f, 2f)));
    }
}
