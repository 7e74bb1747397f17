/*
 * Checks world basics: block data loading, world time conversion, region file storage, flat level
 * chunks, and, on a dedicated Flatland server, the density repair and save commands, and what a
 * save keeps across a restart. Each test works in a fresh temporary copy of the shipped data;
 * tests that need blocks also load the static data, and server tests start their own named game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : WorldTestClass
{
    /// <summary>A fresh data folder holding the shipped configs and worlds, with the static data loaded.</summary>
    private static string UseTempGameData()
    {
        string data = TestWorld.UseTempDataPath();
        StaticDataLoader.LoadAll(Path.Combine(data, "Config"));
        return data;
    }

    private static void StartServer(string _gameName)
    {
        // Only the world and the game name are set; everything else keeps the server's defaults.
        TestWorld.StartDedicated(TestWorld.TempFile("serverconfig.xml", "<ServerSettings><property name=\"GameWorld\" value=\"Flatland\" />" +
            "<property name=\"GameName\" value=\"" + _gameName + "\" /></ServerSettings>"));
    }

    [Fact]
    public void BlocksXmlLoadsAirAndTerrainBlocks()
    {
        UseTempGameData();
        Assert.Equal("air", Block.list[0].GetBlockName());
        BlockValue dirt = Block.GetBlockValue("terrDirt");
        Assert.Equal("terrDirt", Block.list[dirt.type].GetBlockName());
        Assert.True(dirt.Block.IsTerrain());
    }

    [Fact]
    public void DayHourMinuteSurviveTheRoundTripThroughWorldTime()
    {
        for (int min = 0; min < 60; min++)
        {
            ulong t = GameUtils.DayTimeToWorldTime(3, 14, min);
            Assert.Equal(3, GameUtils.WorldTimeToDays(t));
            Assert.Equal(14, GameUtils.WorldTimeToHours(t));
            Assert.Equal(min, GameUtils.WorldTimeToMinutes(t));
        }
        // Consecutive days are exactly TicksPerDay apart.
        Assert.Equal(GameUtils.DayTimeToWorldTime(2, 0, 0), GameUtils.DayTimeToWorldTime(1, 0, 0) + GameUtils.TicksPerDay);
    }

    [Fact]
    public void RegionFilesKeepSeveralChunksAcrossTwoRegionsIncludingOneThatGrows()
    {
        string dir = Path.Combine(TestWorld.UseTempDataPath(), "Region");
        // A fixed seed makes the written bytes the same on every run.
        System.Random random = new System.Random(5);
        Dictionary<Vector2i, byte[]> written = new Dictionary<Vector2i, byte[]>();
        RegionFileAccessMultipleChunks access = new RegionFileAccessMultipleChunks();
        access.ReadDirectory(dir, new HashSet<long>());
        Action<int, int, int> write = (x, z, len) =>
        {
            byte[] data = new byte[len];
            random.NextBytes(data);
            Stream s = access.GetOutputStream(dir, x, z);
            s.Write(data, 0, len);
            s.Close();
            written[new Vector2i(x, z)] = data;
        };
        // The chunks (0,0), (1,0), (2,0) and (-1,5) are written. Then (0,0) grows from 100 to
        // 24000 bytes and (2,0) is rewritten with 4092. The dictionary keeps only the last bytes
        // for each key, so 4 chunks are checked.
        write(0, 0, 100);
        write(1, 0, 100);
        write(2, 0, 100);
        write(-1, 5, 5000);
        write(0, 0, 24000);
        write(2, 0, 4092);
        access.Close();

        // After closing, the directory must be in the current format, so it needs no conversion.
        Assert.False(RegionFileAccessMultipleChunks.NeedsConversion(dir));
        HashSet<long> keys = new HashSet<long>();
        RegionFileAccessMultipleChunks reader = new RegionFileAccessMultipleChunks();
        // A second, fresh instance reads the directory, so the check covers what reached the disk
        // and not the writer's memory. ReadDirectory fills keys with every chunk it finds.
        reader.ReadDirectory(dir, keys);
        Assert.Equal(written.Keys.Select(k => WorldChunkCache.MakeChunkKey(k.x, k.y)).OrderBy(k => k), keys.OrderBy(k => k));
        foreach (KeyValuePair<Vector2i, byte[]> chunk in written)
        {
            byte[] back = new byte[chunk.Value.Length];
            Stream s = reader.GetInputStream(dir, chunk.Key.x, chunk.Key.y);
            s.Read(back, 0, back.Length);
            s.Close();
            Assert.Equal(chunk.Value, back);
        }
        reader.Close();
    }

    [Fact]
    public void FlatLevelIsMadeIntoTerrainChunksByTheProvider()
    {
        string data = UseTempGameData();
        // Confirms that the temporary copy of the shipped data matches the original.
        Assert.Equal(File.ReadAllText(Path.Combine(data, "Worlds", "Flatland", "map_info.xml")), File.ReadAllText(Path.Combine(TestWorld.RepoRoot, "Data", "Worlds", "Flatland", "map_info.xml")));
        GameUtils.CreateEmptyFlatLevel("Small", 64);
        ChunkProvider provider = new ChunkProvider(null, GameIO.GetWorldDir("Small"), Path.Combine(data, "Region"));
        Chunk chunk = provider.RequestChunk(-2, 1);
        // In the generated flat level, grass is the top block at y = 59, with air above it. The
        // chunk's height must agree, and its densities must match its blocks.
        Assert.Equal("terrGrass", Block.list[chunk.GetBlock(3, 59, 4).type].GetBlockName());
        Assert.True(chunk.GetBlock(3, 60, 4).isair);
        Assert.Equal(59, chunk.GetHeight(3, 4));
        Assert.Empty(chunk.CheckDensities(false));
        // The provider gives null for this chunk position.
        Assert.Null(provider.RequestChunk(2, 0));
    }

    [Fact]
    public void RepairChunkDensityCommandReportsAndRepairsALoadedChunkOnly()
    {
        UseTempGameData();
        StartServer("Densities");
        Chunk chunk = (Chunk)GameManager.Instance.World.GetChunkFromWorldPos(0, 0, 0);
        // Air density below the ground and terrain density high above it give two mismatches. crd
        // and chunkrepairdensity both run this report, and the repair argument fixes the chunk.
        chunk.SetDensity(1, 10, 2, MarchingCubes.DensityAir);
        chunk.SetDensity(1, 100, 2, MarchingCubes.DensityTerrain);
        Assert.Equal("Detected 2 mismatches (see log for full details) at 0, 0.", TestWorld.Run("crd 0 0"));
        Assert.Equal("Mismatch detected at 0, 0, repaired.", TestWorld.Run("chunkrepairdensity 0 0 repair"));
        Assert.Equal("No mismatches detected at 0, 0.", TestWorld.Run("crd 0 0"));
        Assert.Equal("Chunk is not loaded.", TestWorld.Run("crd 5000 5000"));
    }

    [Fact]
    public void WorldTimeAndAChangedBlockSurviveSaveAndANewStart()
    {
        UseTempGameData();
        StartServer("Survive");
        World world = GameManager.Instance.World;
        Assert.True(GameManager.Instance.gameStateManager.IsGameStarted());
        world.worldTime = GameUtils.DayTimeToWorldTime(3, 14, 30);
        // The assertion ties a Tick of 150 to exactly one in-game hour, from 14:30 to 15:30.
        world.Tick(150f);
        Assert.Equal(GameUtils.DayTimeToWorldTime(3, 15, 30), world.worldTime);
        Vector3i pos = new Vector3i(-5, 60, 7);
        world.SetBlockRPC(pos, Block.GetBlockValue("terrDirt"));
        // This time is taken after the block change; stopping the game saves both.
        ulong saved = world.worldTime;
        TestWorld.Stop();

        StartServer("Survive");
        world = GameManager.Instance.World;
        // The restart may run a few frames, so the time may have moved on a little, but not by
        // 1000 or more.
        Assert.True(world.worldTime >= saved && world.worldTime < saved + 1000);
        Assert.Equal("terrDirt", Block.list[world.GetBlock(pos).type].GetBlockName());
        // The block at x -5, z 7 lies in chunk -1, 0, and so in region file r.-1.0.
        Assert.True(File.Exists(Path.Combine(GameIO.GetSaveGameDir("Flatland", "Survive"), "Region", "r.-1.0.7rg")));
    }

    [Fact]
    public void SaveWorldCommandWritesTheLoadedChunksIntoRegionFiles()
    {
        UseTempGameData();
        StartServer("Saved");
        string dir = Path.Combine(GameIO.GetSaveGameDir("Flatland", "Saved"), "Region");
        // Before the command, the Region folder is absent or empty.
        Assert.False(Directory.Exists(dir) && Directory.GetFiles(dir).Length > 0);
        Assert.Contains("World Saved.", TestWorld.Run("sw"));
        HashSet<long> keys = new HashSet<long>();
        RegionFileAccessMultipleChunks reader = new RegionFileAccessMultipleChunks();
        reader.ReadDirectory(dir, keys);
        reader.Close();
        // The keys in the region files must be exactly the chunks that are loaded in the world's
        // cache.
        IEnumerable<long> loaded = GameManager.Instance.World.ChunkCache.GetChunkArrayCopySync().Select(c => WorldChunkCache.MakeChunkKey(c.X, c.Z));
        Assert.NotEmpty(keys);
        Assert.Equal(loaded.OrderBy(k => k), keys.OrderBy(k => k));
    }
}
