/*
 * Drives single game parts (traps, a chainsaw, a turret, collider sweeps, vehicle parts, tree
 * level-of-detail controllers, effect switches, distant prefab meshes and a campfire) by building
 * their objects or starting a server, then running engine frames until a condition holds. Private
 * fields are read by reflection through Field, so the tests can check spin speeds that have no
 * public getter. Several tests raise Time.timeScale so that timed behaviour finishes within
 * TestWorld.RunUntil, then set it back to 1. Game preferences and the time scale are shared static
 * state, and the tests put them back at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Traps, turrets, tools, vehicle parts, tree and effect parts on the objects that carry them, and the campfire cooking a recipe that makes several into an output that holds another item.</summary>
public class PartsTests : WorldTestClass
{
    private static float Field(object _o, string _name)
    {
        // Reads a private instance float by name; it throws if the field is missing or is not a
        // float.
        return (float)_o.GetType().GetField(_name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_o);
    }

    [Fact]
    public void SpinningBladeTrapFollowsPowerAndHealthHurtsWhoComesInAndDamagesItsBlock()
    {
        TestWorld.UseTempDataPath();
        // The trap needs a running server world, because its block's damage and the zombie it
        // hurts both live in that world.
        World world = BlockTests.StartServer("Trap");
        Vector3i pos = new Vector3i(14, 70, 14);
        world.SetBlockRPC(pos, BlockTests.Bv("trapSpinningBlade"));
        GameObject trap = new GameObject("trap");
        trap.transform.position = pos.ToVector3();
        GameObject blade = new GameObject("blade");
        blade.transform.SetParent(trap.transform, false);
        blade.AddComponent<SphereCollider>().isTrigger = true;
        SpinningBladeTrapController trapController = trap.AddComponent<SpinningBladeTrapController>();
        // The blade child carries a trigger sphere, so entities that enter its volume reach the
        // blade controller.
        trapController.BladeControllerTransform = blade.transform;
        trapController.BladeController = blade.AddComponent<SpinningBladeTrapBladeController>();
        trapController.BlockPosition = pos;
        DynamicProperties props = new DynamicProperties();
        // The properties are copied from the block's own properties so that the two sound names
        // can be overridden without changing the shared block definition.
        props.Values = new Dictionary<string, string>(BlockTests.Bv("trapSpinningBlade").Block.Properties.Values);
        props.Values["SpinFastSound"] = "trap_fast";
        props.Values["SpinSlowSound"] = "trap_slow";
        trapController.Init(props);
        trapController.IsOn = true;
        // A sound counts as playing only when it is registered at exactly the block's world
        // position.
        Func<string, bool> playing = _s => Audio.Manager.Playing.Contains(new KeyValuePair<Vector3, string>(pos.ToVector3(), _s));
        Time.timeScale = 20f;
        Assert.True(TestWorld.RunUntil(() => playing("trap_fast")));
        // Power turns it on through idle and the spin-up, which plays the turn-on sound.
        Assert.True(playing("dew_medic_tent_up"));
        Assert.False(playing("trap_slow"));
        // At full health and with power on, the clockwise spin settles at 720.
        Assert.Equal(720f, Field(trapController, "spinningCW"));

        // The block is rewritten with 60 as its last value; the later check expects 62 damage
        // after one hit.
        world.SetBlockRPC(pos, BlockTests.Bv("trapSpinningBlade", 0, 60));
        Assert.True(TestWorld.RunUntil(() => playing("trap_slow")));
        Assert.False(playing("trap_fast"));
        EngineLoop.RunFrame();
        // The damaged block spins at 0.8 of full speed, so 720 × 0.8 = 576, and the fast sound
        // gives way to the slow one.
        Assert.Equal(720f * 0.8f, Field(trapController, "spinningCW"), 2);

        // The zombie is placed 0.4 below the block's origin, inside the blade's trigger sphere.
        EntityAlive zombie = BlockTests.SpawnZombie(world, pos.ToVector3() + new Vector3(0f, -0.4f, 0f));
        Assert.True(TestWorld.RunUntil(() => zombie.Health < 100));
        // One hit removes 20 health, from 100 to 80, and also adds damage to the trap's own block.
        Assert.Equal(100 - 20, zombie.Health);
        Assert.Equal(62, world.GetBlock(pos).damage);

        // Without power it slows down once per frame by the square of the slow-down time left.
        trapController.IsOn = false;
        EngineLoop.RunFrame();
        Assert.False(playing("trap_slow"));
        while (Field(trapController, "spinningSpeedUpTimer") > 0f)
        {
            float before = Field(trapController, "spinningCW");
            EngineLoop.RunFrame();
            // Example: with 2.5 s of timer left, (2.5 / 5)² = 0.25, so a speed of 576 drops to 144
            // in that frame. The clamp keeps the ratio between 0 and 1.
            float ratio = Mathf.Clamp01(Mathf.Pow(Field(trapController, "spinningSpeedUpTimer") / 5f, 2f));
            Assert.Equal(before * ratio, Field(trapController, "spinningCW"), 2);
        }
        Time.timeScale = 1f;
        Assert.False(playing("dew_medic_tent_spin_loop"));
    }

    [Fact]
    public void ChainsawScrollsItsChainAndTurretSettlesOnItsPitch()
    {
        GameObject saw = new GameObject("chainsaw");
        Renderer renderer = saw.AddComponent<MeshRenderer>();
        renderer.materials = new[] { new Material("body"), new Material("chain") };
        saw.AddComponent<ChainsawScript>().StateFiring();
        EngineLoop.RunFrame();
        // The chain's texture scrolls at 8.5 units per second of game time; after 2 s the offset
        // is 17. Only the second material, the chain, is expected to move.
        Assert.Equal(Time.time * 8.5f, renderer.materials[1].GetTextureOffset("_MainTex").x, 3);
        Assert.Equal(Time.time * 8.5f, renderer.materials[1].GetTextureOffset("_BumpMap").x, 3);

        AutoTurretPitchLerp turret = new GameObject("turret").AddComponent<AutoTurretPitchLerp>();
        turret.Pitch = 30f;
        Time.timeScale = 5f;
        Assert.True(TestWorld.RunUntil(() =>
        {
            // UpdatePitch is called by hand inside the wait, so the turret turns only while the
            // condition is being checked.
            turret.UpdatePitch();
            return !turret.IsTurning;
        }));
        Time.timeScale = 1f;
        // DeltaAngle allows for wrap-around, so a rotation that reads as 390° or −330° still
        // matches the target of 30°.
        Assert.InRange(Mathf.DeltaAngle(turret.transform.localRotation.eulerAngles.x, 30f), -0.1f, 0.1f);
    }

    [Fact]
    public void CollidersTraceFindsTheNearestHitOnTheMaskedLayers()
    {
        GameObject body = new GameObject("body");
        body.AddComponent<SphereCollider>();
        Rigidbody rigidbody = body.AddComponent<Rigidbody>();
        foreach (KeyValuePair<string, int> other in new Dictionary<string, int> { { "wall", 8 }, { "far", 8 }, { "glass", 9 } })
        {
            GameObject go = new GameObject(other.Key);
            go.layer = other.Value;
            // Distances along +z: glass at 2, wall at 3, far at 6. Glass is closer than wall but
            // sits on layer 9.
            go.transform.position = new Vector3(0f, 0f, other.Key == "far" ? 6f : other.Key == "wall" ? 3f : 2f);
            go.AddComponent<SphereCollider>();
        }
        RaycastHit hit;
        // The mask 1 << 8 allows only layer 8, so the closer glass on layer 9 is skipped and wall
        // is the nearest hit.
        Assert.True(Colliders.Trace(rigidbody, Vector3.forward, 10f, 1 << 8, out hit));
        Assert.Equal("wall", hit.collider.name);
        // Both spheres have the default radius of 0.5, so the sweep from the origin touches wall
        // at 3 − 0.5 − 0.5 = 2.
        Assert.Equal(2f, hit.distance, 3);
        // A sweep length of 1.5 stops short of the first contact at 2, so nothing is hit.
        Assert.False(Colliders.Trace(rigidbody, Vector3.forward, 1.5f, 1 << 8, out hit));
        // The results are sorted by name before comparing, because the order of TraceAll's hits is
        // not relied on.
        Assert.Equal(new[] { "far", "wall" }, Colliders.TraceAll(rigidbody, Vector3.forward, 10f, 1 << 8).Select(_h => _h.collider.name).OrderBy(_n => _n));
        // When no collider lies on the mask, TraceAll returns null rather than an empty array.
        Assert.Null(Colliders.TraceAll(rigidbody, Vector3.forward, 10f, 1 << 10));
    }

    [Fact]
    public void VehicleBatteryDrainsWithLightAndIgnitionChargesWithTheEngineAndCutsPowerWhenEmpty()
    {
        StaticDataLoader.LoadAll(Path.Combine(TestWorld.UseTempDataPath(), "Config"));
        Vehicle minibike = new Vehicle("minibike");
        Assert.NotNull(minibike.FindPart<VPChassis>());
        VPBattery battery = minibike.FindPart<VPBattery>();
        battery.SetItemValue(ItemClass.GetItem("carBattery"));
        Assert.Equal(1f, battery.GetBatteryLevel());
        VPHeadlight light = minibike.FindPart<VPHeadlight>();
        VPIgnition ignition = minibike.FindPart<VPIgnition>();
        light.IsOn = true;
        minibike.Update(60f);
        // 4 A for a minute of a battery holding 12 V * 30 minutes.
        Assert.Equal(1f - 240f / 21600f, battery.GetBatteryLevel(), 5);
        // One update of the vehicle counts one use on the battery item.
        Assert.Equal(1, battery.itemValue.UseTimes);
        ignition.IsOn = true;
        minibike.FindPart<VPEngine>().IsRunning = true;
        minibike.Update(60f);
        // The second minute, with the ignition on and the engine running, removes 120 more units,
        // so the level is 1 − 360/21600 ≈ 0.98333.
        Assert.Equal(1f - (240f + 120f) / 21600f, battery.GetBatteryLevel(), 5);
        minibike.FindPart<VPEngine>().IsRunning = false;
        battery.SetBatteryLevel(0.001f);
        minibike.Update(60f);
        Assert.Equal(0f, battery.GetBatteryLevel());
        // Once the battery reaches 0, the light and the ignition are both switched off.
        Assert.False(light.IsOn || ignition.IsOn);
    }

    [Fact]
    public void TreeLodSizesFollowTheQualityOptionFromTheirOriginalSize()
    {
        GamePrefs.Set(EnumGamePrefs.OptionsTreeQuality, 2);
        LODGroup tree = new GameObject("tree").AddComponent<LODGroup>();
        tree.size = 8f;
        new GameObject("leaves").transform.SetParent(tree.transform, false);
        // The tree controller sits on a child of the LODGroup, while the bush controller sits on
        // the group's own object.
        tree.transform.GetChild(0).gameObject.AddComponent<SpeedTreeLODController>();
        LODGroup bush = new GameObject("bush").AddComponent<LODGroup>();
        bush.size = 20f;
        bush.gameObject.AddComponent<SpeedTreeSmallLODController>();
        EngineLoop.RunFrame();
        // At quality 2 the tree scales its original size of 8 by 1.55, giving 12.4. The bush ends
        // at 2 from its original size of 20.
        Assert.Equal(8f * 1.55f, tree.size, 3);
        Assert.Equal(2f, bush.size, 3);
        GamePrefs.Set(EnumGamePrefs.OptionsTreeQuality, 0);
        SpeedTreeLODController.SetLodScaleGlobal();
        // The factor is applied to the original 8, not to the current 12.4, so quality 0 gives 8 ×
        // 0.26 = 2.08.
        Assert.Equal(8f * 0.26f, tree.size, 3);
        GameObject leaves = tree.transform.GetChild(0).gameObject;
        // Turning the leaves off and on twice must not change the stored original size; otherwise
        // the next resize would compound.
        leaves.SetActive(false);
        leaves.SetActive(true);
        leaves.SetActive(false);
        leaves.SetActive(true);
        GamePrefs.Set(EnumGamePrefs.OptionsTreeQuality, 1);
        SpeedTreeLODController.SetLodScaleGlobal();
        Assert.Equal(8f * 0.54f, tree.size, 3);
        // The tree option is left at 3 after the test.
        GamePrefs.Set(EnumGamePrefs.OptionsTreeQuality, 3);
    }

    [Fact]
    public void SoundAndParticlesOfAnEntityStopFiveSecondsAfterItDies()
    {
        EntityAlive zombie = new GameObject("zombie").AddComponent<EntityAlive>();
        GameObject fx = new GameObject("fx");
        fx.transform.SetParent(zombie.transform, false);
        AudioSource sound = fx.AddComponent<AudioSource>();
        ParticleSystem particles = fx.AddComponent<ParticleSystem>();
        fx.AddComponent<AudioSourceLifetimeSwitch>();
        fx.AddComponent<ParticleLifetimeSwitch>();
        // Two frames run before the check, so the switches are set up and the effects are running.
        EngineLoop.RunFrame();
        EngineLoop.RunFrame();
        Assert.True(sound.enabled && particles.enableEmission);
        zombie.Kill(DamageResponse.New(true));
        EngineLoop.RunFrame();
        float died = Time.time;
        Time.timeScale = 20f;
        // At a time scale of 20, the five seconds of game time pass in about a quarter-second of
        // real time.
        Assert.True(TestWorld.RunUntil(() => !sound.enabled && !particles.enableEmission));
        Time.timeScale = 1f;
        Assert.True(Time.time - died >= 5f);
    }

    [Fact]
    public void ServerSendsTheDistantPrefabsAroundAPlayerWhoseClientShowsTheirMeshFiles()
    {
        string data = TestWorld.UseTempDataPath();
        GameObject model = new GameObject("hut");
        foreach (string piece in new[] { "0,0", "-1,0" })
        {
            GameObject go = new GameObject(piece);
            go.transform.SetParent(model.transform, false);
            // Each piece has one triangle with a non-integer vertex coordinate and partial UVs,
            // which the mesh file must store.
            Mesh mesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(1.234f, 0f, 0f), Vector3.up }, uv = new[] { Vector2.zero, new Vector2(0.25f, 0f), new Vector2(0f, 0.5f) }, triangles = new[] { 0, 1, 2 } };
            go.AddComponent<MeshFilter>().mesh = mesh;
        }
        Directory.CreateDirectory(Path.Combine(data, "GeneratedTextures"));
        using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(data, "GeneratedTextures", "hut.mesh"))))
        {
            // The mesh file is named after the model object and placed in GeneratedTextures under
            // the temporary data path.
            SimpleMeshFile.WriteGameObject(writer, model);
        }
        TestClient.SetPlatform("SteamGameServer", "acceptsTickets", true);
        TestWorld.StartDedicated(TestWorld.Config("TelnetEnabled", "false", "GameWorld", "Valley", "GameName", "Lod", "ServerPort", "27111"));
        Time.timeScale = 20f;
        using (TestClient carol = new TestClient("Carol", 76561198000000003))
        {
            // The client's view setting is 2, and its time scale matches the server's 20.
            carol.Game.SetViewAndTimeScale(2, 20f);
            carol.Game.Connect(27111);
            Assert.True(carol.RunUntil(() => carol.Game.DistantPrefabs().Length > 0));
            // Each entry in the semicolon-separated list must be exactly the same prefab
            // description.
            Assert.All(carol.Game.DistantPrefabs().Split(';'), _p => Assert.Equal("hut 2 6", _p));
        }
        // One more frame runs after the client is disposed, so its disconnect is handled before
        // the time scale is reset.
        EngineLoop.RunFrame();
        Time.timeScale = 1f;
    }

    [Fact]
    public void CampfireAddsTheRecipesCountAndLeavesAnotherItemInItsOutput()
    {
        TestWorld.UseTempDataPath();
        World world = BlockTests.StartServer("Cook");
        TileEntityCampfire fire = BlockTests.PlaceCampfire(world, new Vector3i(3, 60, 9), 1, 2);
        List<int> changes = new List<int>();
        fire.Changed += _te => changes.Add(_te.dataObject);
        // Each craft takes one raw meat and yields two charred meat.
        Recipe twoAtOnce = new Recipe { itemValueType = ItemClass.GetItem("foodCharredMeat").type, count = 2, craftingTime = 1f };
        twoAtOnce.AddIngredient(ItemClass.GetItem("foodRawMeat"), 1);
        fire.SetOutput(new ItemStack(ItemClass.GetItem("resourceRockSmall"), 3));
        fire.SetCurrentRecipe(twoAtOnce);
        fire.Cook();
        Time.timeScale = 10f;
        Assert.True(TestWorld.RunUntil(() => !fire.isCooking));
        // The output already holds three small rocks, which are a different item, so cooking adds
        // nothing and the input keeps its 2.
        Assert.Equal(3, fire.GetOutput().count);
        Assert.Equal(2, fire.GetInput()[0].count);

        fire.SetOutput(ItemStack.Empty.Clone());
        fire.SetCurrentRecipe(twoAtOnce);
        fire.Cook();
        Assert.True(TestWorld.RunUntil(() => !fire.isCooking));
        Time.timeScale = 1f;
        // With an empty output, both raw meats are cooked: 2 crafts × 2 = 4.
        Assert.Equal(4, fire.GetOutput().count);
        Assert.True(fire.IsInputEmpty());
        // Exactly two change notifications must have both the 2 and the 4 bits set in their data.
        Assert.Equal(2, changes.Count(_d => (_d & 6) == 6));
    }
}
