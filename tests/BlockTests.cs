/*
 * Each test starts a dedicated Flatland server and checks blocks with code of their own: tall
 * signs and bed halves, grass and rotated wedge meshes, secure containers and hatches seen from a
 * joined client, a campfire's cooking and a gore block's ageing across a stop and restart, and
 * explosions. StartServer does not set the data path. Each test calls TestWorld.UseTempDataPath
 * once, and the restarts find the first run's save on the same path. Before a restart the tests
 * reset GameTimer ticks to 0. Bv, PlaceCampfire and SpawnZombie are public static helpers that
 * build block values, a stocked campfire and a zombie with a body collider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The special blocks, their tile entities and explosions in the running world.</summary>
public class BlockTests : WorldTestClass
{
    private const ulong BobId = 76561198000000002;

    /// <summary>
    /// Time.timeScale goes back to 1 here because the campfire test raises it to 10.
    /// </summary>
    public static World StartServer(string _gameName)
    {
        Time.timeScale = 1f;
        TestWorld.StartDedicated(TestWorld.Config("TelnetEnabled", "false", "GameWorld", "Flatland", "GameName", _gameName, "ServerPort", "27110"));
        return GameManager.Instance.World;
    }

    public static BlockValue Bv(string _name, byte _rotation = 0, int _damage = 0)
    {
        // The block's value comes back with the given rotation and damage written over; both are 0
        // unless given.
        BlockValue bv = Block.GetBlockValue(_name);
        bv.rotation = _rotation;
        bv.damage = _damage;
        return bv;
    }

    private static string Name(World _world, int _x, int _y, int _z)
    {
        return _world.GetBlock(_x, _y, _z).Block.GetBlockName();
    }

    /// <summary>A campfire with wood in its fuel and raw meat in its input.</summary>
    public static TileEntityCampfire PlaceCampfire(World _world, Vector3i _pos, int _wood, int _meat)
    {
        _world.SetBlockRPC(_pos, Bv("campfire"));
        // The tile entity is read right after the block is set and cast to a campfire. The fuel
        // has three slots and the input four. Each slot after the first is filled with a clone of
        // ItemStack.Empty.
        TileEntityCampfire fire = (TileEntityCampfire)_world.GetTileEntity(0, _pos);
        fire.SetFuel(new[] { new ItemStack(ItemClass.GetItem("resourceWood"), _wood), ItemStack.Empty.Clone(), ItemStack.Empty.Clone() });
        fire.SetInput(new[] { new ItemStack(ItemClass.GetItem("foodRawMeat"), _meat), ItemStack.Empty.Clone(), ItemStack.Empty.Clone(), ItemStack.Empty.Clone() });
        return fire;
    }

    /// <summary>A zombie with a body collider, as its model has it.</summary>
    public static EntityAlive SpawnZombie(World _world, Vector3 _pos)
    {
        EntityAlive zombie = (EntityAlive)EntityFactory.CreateEntity(EntityClass.FromString("zombieBoe"), _pos);
        // Both the creation position and the transform are set to _pos. The child Body, tagged
        // E_BP_Body, carries a 0.4 sphere collider half a block above the feet.
        zombie.transform.position = _pos;
        GameObject body = new GameObject("Body");
        body.transform.SetParent(zombie.transform, false);
        body.transform.localPosition = new Vector3(0f, 0.5f, 0f);
        body.tag = "E_BP_Body";
        body.AddComponent<SphereCollider>().radius = 0.4f;
        _world.SpawnEntityInWorld(zombie);
        return zombie;
    }

    [Fact]
    public void SpecialBlocksRunTheirCodeWhenSetAndRemoved()
    {
        TestWorld.UseTempDataPath();
        World world = StartServer("Blocks");

        world.SetBlockRPC(new Vector3i(2, 60, 2), Bv("signTall"));
        // The tall sign fills cells 60 to 62. Bit 0 of meta is 0 on the base and 1 on the two
        // cells above, and the top cell still names signTall. Clearing the top cell clears all
        // three.
        Assert.Equal(new[] { 0, 1, 1 }, new[] { 60, 61, 62 }.Select(_y => world.GetBlock(2, _y, 2).meta & 1));
        Assert.Equal("signTall", Name(world, 2, 62, 2));
        world.SetBlockRPC(new Vector3i(2, 62, 2), BlockValue.Air);
        Assert.True(new[] { 60, 61, 62 }.All(_y => world.GetBlock(2, _y, 2).isair));

        world.SetBlockRPC(new Vector3i(5, 60, 4), Bv("bedHead"));
        world.SetBlockRPC(new Vector3i(5, 60, 5), Bv("bedFoot"));
        // Clearing the foot at z 5 must also clear the head beside it at z 4.
        world.SetBlockRPC(new Vector3i(5, 60, 5), BlockValue.Air);
        Assert.True(world.GetBlock(5, 60, 4).isair);
        // Without a direction the sibling is searched beside the block; a block put in its place stays.
        world.SetBlockRPC(new Vector3i(8, 60, 8), Bv("bedHead"));
        world.SetBlockRPC(new Vector3i(9, 60, 8), Bv("bedFoot"));
        // The first plank over the head takes the foot at x 9 with it. A head placed there again
        // and then planked over leaves the planks standing.
        world.SetBlockRPC(new Vector3i(8, 60, 8), Bv("woodPlanks"));
        Assert.True(world.GetBlock(9, 60, 8).isair);
        world.SetBlockRPC(new Vector3i(8, 60, 8), Bv("bedHead"));
        world.SetBlockRPC(new Vector3i(8, 60, 8), Bv("woodPlanks"));
        Assert.Equal("woodPlanks", Name(world, 8, 60, 8));

        world.SetBlockRPC(new Vector3i(3, 60, 1), Bv("planterGrass"));
        world.SetBlockRPC(new Vector3i(5, 60, 1), Bv("woodWedgeCorner", 5));
        // The observer sits at the origin with the flag true and range 0. One frame later the
        // origin chunk's meshes are read.
        ChunkManager.ChunkObserver viewer = GameManager.Instance.AddChunkObserver(Vector3.zero, true, 0, -1);
        EngineLoop.RunFrame();
        VoxelMesh[] meshes = world.GetChunkFromWorldPos(0, 0, 0).meshes;
        // The opaque count is written as 12 + 4: a cube has 12 triangles, and a corner wedge with
        // four corners has 4 faces. The 12 grass triangles start at y 60.5, half a block up.
        Assert.Equal(12 + 4, meshes[MeshDescription.MESH_OPAQUE].Triangles);
        Assert.Equal(12, meshes[MeshDescription.MESH_GRASS].Triangles);
        Assert.Equal(60.5f, meshes[MeshDescription.MESH_GRASS].m_Vertices.Min(_v => _v.y));
        // Rotation 5 tips the corner about x, then turns it a quarter about y.
        foreach (Vector3 corner in new[] { new Vector3(5f, 61f, 2f), new Vector3(6f, 61f, 2f), new Vector3(5f, 61f, 1f), new Vector3(5f, 60f, 2f) })
        {
            // Each listed corner must match some opaque vertex to within 1e-4.
            Assert.Contains(meshes[MeshDescription.MESH_OPAQUE].m_Vertices, _v => (_v - corner).magnitude < 1E-4f);
        }
        GameManager.Instance.RemoveChunkObserver(viewer);
    }

    [Fact]
    public void SecureBlocksOfAPlayerKeepTheirOwnerLockAndCommandsOnServerAndClient()
    {
        TestClient.SetPlatform("SteamGameServer", "acceptsTickets", true);
        TestWorld.UseTempDataPath();
        World world = StartServer("Secure");
        using (TestClient bob = new TestClient("Bob", BobId))
        {
            bob.Game.Connect(27110);
            Assert.True(bob.RunUntil(() => bob.Game.LocalPlayerId != -1));
            // Bob places a secure storage at (8,60,8) and a secure hatch at (9,60,8) from his
            // client. The server must make him owner of both. The box must be player storage and
            // hold 6 × 3 = 18 slots.
            bob.Game.PlaceBlock(8, 60, 8, "cntStorageSecure");
            bob.Game.PlaceBlock(9, 60, 8, "hatchSecure");
            Assert.True(bob.RunUntil(() => world.GetTileEntity(0, new Vector3i(9, 60, 8)) is TileEntitySecureDoor door && door.IsOwner(BobId.ToString())));
            TileEntitySecureLootContainer box = (TileEntitySecureLootContainer)world.GetTileEntity(0, new Vector3i(8, 60, 8));
            Assert.Equal(BobId.ToString(), box.GetOwner());
            Assert.True(box.bPlayerStorage);
            Assert.Equal(6 * 3, box.items.Length);
            // With -1, UseBlock returns the prompt and the commands offered. The hatch offers a
            // prompt alone, and the unlocked box offers its lock prompt and three commands.
            Assert.Equal("keypadUsePrompt", bob.Game.UseBlock(9, 60, 8, -1));
            Assert.Equal("keypadLockPrompt takeall lock keypad", bob.Game.UseBlock(8, 60, 8, -1));

            // A lock set on the server must reach the client. There, command 2 returns True and
            // must leave the server box unlocked.
            box.SetLocked(true);
            Assert.True(bob.RunUntil(() => bob.Game.IsLocked(8, 60, 8)));
            Assert.Equal("keypadUnlockPrompt takeall unlock keypad", bob.Game.UseBlock(8, 60, 8, -1));
            Assert.Equal("True", bob.Game.UseBlock(8, 60, 8, 2));
            Assert.True(bob.RunUntil(() => !box.IsLocked()));

            EntityPlayer player = (EntityPlayer)world.GetEntity(bob.Game.LocalPlayerId);
            // Activating the block on the server as Bob's player must succeed and mark the box as
            // touched.
            Assert.True(Bv("cntStorageSecure").Block.OnBlockActivated(0, world, 0, new Vector3i(8, 60, 8), Bv("cntStorageSecure"), player));
            Assert.True(box.bTouched);
            // A container standing on a door opens from its own cell.
            world.SetBlockRPC(new Vector3i(10, 60, 8), Bv("hatchSecure"));
            world.SetBlockRPC(new Vector3i(10, 61, 8), Bv("cntStorageSecure"));
            // The box at (10,61,8) sits on the hatch and is activated at its own cell.
            Assert.True(Bv("cntStorageSecure").Block.OnBlockActivated(0, world, 0, new Vector3i(10, 61, 8), Bv("cntStorageSecure"), player));
        }
        EngineLoop.RunFrame();
    }

    [Fact]
    public void CampfireBurnsFuelCooksOverTicksAndSurvivesASaveAndANewStart()
    {
        TestWorld.UseTempDataPath();
        World world = StartServer("Camp");
        GameStats.Set(EnumGameStats.ZombieHordeMeter, true);
        Vector3i pos = new Vector3i(6, 60, 6);
        // Single throws unless exactly one recipe has the name foodCharredMeat.
        TileEntityCampfire fire = PlaceCampfire(world, pos, 2, 2);
        fire.SetUtensil(new ItemStack(ItemClass.GetItem("toolCookingPot"), 1));
        fire.SetCurrentRecipe(CraftingManager.GetAllRecipes().Single(_r => _r.GetName() == "foodCharredMeat"));
        fire.Cook();
        // At ten times speed, both meats must cook. Afterwards the block meta is 15, one wood is
        // left, the input is empty and nothing is cooking.
        Time.timeScale = 10f;
        Assert.True(TestWorld.RunUntil(() => fire.GetOutput().count == 2));
        Time.timeScale = 1f;
        Assert.Equal(15, world.GetBlock(pos).meta);
        Assert.Equal("foodCharredMeat", ItemClass.GetForId(fire.GetOutput().itemValue.type).GetItemName());
        Assert.True(fire.IsInputEmpty());
        Assert.Equal(1, fire.GetFuel().Sum(_s => _s.count));
        Assert.False(fire.isCooking);
        // With the horde meter on, the fire's position must show activity on the heat map. The
        // meter is switched off before the stop.
        Assert.True(world.aiDirector.GetComponent<AIDirectorChunkEventComponent>().GetChunkActivityLevel(pos) > 0f);
        GameStats.Set(EnumGameStats.ZombieHordeMeter, false);
        // The fuel left is read at the current tick, before the stop, to compare with after the
        // restart.
        int fuelLeft = fire.GetFuelLeft(GameTimer.Instance.ticks);
        TestWorld.Stop();

        // A new process's ticks start at 0.
        GameTimer.Instance.ticks = 0;
        world = StartServer("Camp");
        TileEntityCampfire loaded = (TileEntityCampfire)world.GetTileEntity(0, pos);
        Assert.Equal(2, loaded.GetOutput().count);
        Assert.Equal(1, loaded.GetFuel().Sum(_s => _s.count));
        // The loaded campfire must have the same output and fuel, still burn, and keep meta 15. A
        // few ticks after the restart its fuel left may be at most 1 below the value read before
        // the stop.
        Assert.True(loaded.IsBurning);
        Assert.Equal(15, world.GetBlock(pos).meta);
        ulong started = GameTimer.Instance.ticks;
        Assert.True(TestWorld.RunUntil(() => GameTimer.Instance.ticks > started + 2));
        Assert.InRange(loaded.GetFuelLeft(GameTimer.Instance.ticks), fuelLeft - 1, fuelLeft);
    }

    [Fact]
    public void GoreBlockKeepsItsAgeAcrossASaveAndANewStartAndRemovesItselfWhenOld()
    {
        TestWorld.UseTempDataPath();
        World world = StartServer("Gore");
        // The ticks jump 30000 before the gore block is placed. After the restart at tick 0 the
        // block must still stand. Only a later jump of 60001 ticks makes it turn to air and drop
        // its tile entity.
        GameTimer.Instance.ticks += 30000;
        Vector3i pos = new Vector3i(7, 60, 3);
        world.SetBlockRPC(pos, Bv("goreBlock"));
        Assert.IsType<TileEntityGoreBlock>(world.GetTileEntity(0, pos));
        EngineLoop.RunFrame();
        Assert.Equal("goreBlock", Name(world, 7, 60, 3));
        TestWorld.Stop();

        // A new process's ticks start at 0.
        GameTimer.Instance.ticks = 0;
        world = StartServer("Gore");
        ulong started = GameTimer.Instance.ticks;
        Assert.True(TestWorld.RunUntil(() => GameTimer.Instance.ticks > started + 2));
        Assert.Equal("goreBlock", Name(world, 7, 60, 3));
        GameTimer.Instance.ticks += 60001;
        Assert.True(TestWorld.RunUntil(() => world.GetBlock(pos).isair));
        Assert.Null(world.GetTileEntity(0, pos));
    }

    [Fact]
    public void ExplosionDowngradesBlocksAndHurtsAnEntityAndItsAreaBuffsWhoComesIn()
    {
        TestWorld.UseTempDataPath();
        World world = StartServer("Boom");
        world.SetBlockRPC(new Vector3i(10, 70, 10), Bv("woodPlanks"));
        world.SetBlockRPC(new Vector3i(12, 70, 10), Bv("woodPlanks"));
        EntityAlive zombie = SpawnZombie(world, new Vector3(11.5f, 70f, 12.5f));
        DynamicProperties props = new DynamicProperties();
        // Block damage is 240 within radius 2, and entity damage is 50 within radius 4, with the
        // bleeding buff. The blast centre is (11.5,70.5,10.5) with origin block (11,70,10).
        props.Values["Explosion.BlockDamage"] = "240";
        props.Values["Explosion.RadiusBlocks"] = "2";
        props.Values["Explosion.EntityDamage"] = "50";
        props.Values["Explosion.RadiusEntities"] = "4";
        props.Values["Explosion.Buff"] = "bleeding";
        ExplosionData data = new ExplosionData(props);
        GameManager.Instance.ExplosionServer(0, new Vector3(11.5f, 70.5f, 10.5f), new Vector3i(11, 70, 10), data, -1, null);

        foreach (int x in new[] { 10, 12 })
        {
            // The planks one block either side of the origin must turn to woodFrame with damage
            // 20.
            Assert.Equal("woodFrame", Name(world, x, 70, 10));
            Assert.Equal(20, world.GetBlock(x, 70, 10).damage);
        }
        // The zombie's body collider sits 2 units from the blast centre. A loss of 25 equals 50 ×
        // (1 − 2/4).
        Assert.Equal(100 - 25, zombie.Health);

        int buffs = zombie.Stats.Notifications.Count;
        // A trigger sphere at the zombie carries the blast's buff actions. After two frames the
        // zombie must have exactly one more notification, for the buff class named Bleeding.
        GameObject area = new GameObject("explosionArea");
        area.transform.position = new Vector3(11.5f, 70f, 12f);
        area.AddComponent<SphereCollider>().isTrigger = true;
        area.AddComponent<ExplosionDamageArea>().BuffActions = data.BuffActions;
        EngineLoop.RunFrame();
        EngineLoop.RunFrame();
        Assert.Equal(buffs + 1, zombie.Stats.Notifications.Count);
        Assert.Equal("Bleeding", zombie.Stats.Notifications.Last().Buff.MultiBuffClass.Name);

        // A blast of radius 1 reaches only its own block.
        props.Values["Explosion.RadiusBlocks"] = "1";
        // With radius 1 centred on (12,70,10), that frame must turn to air, while the frame at x
        // 10, two blocks away, stays.
        GameManager.Instance.ExplosionServer(0, new Vector3(12.5f, 70.5f, 10.5f), new Vector3i(12, 70, 10), new ExplosionData(props), -1, null);
        Assert.True(world.GetBlock(12, 70, 10).isair);
        Assert.Equal("woodFrame", Name(world, 10, 70, 10));
    }
}
