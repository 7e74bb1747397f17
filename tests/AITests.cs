/*
 * Each test starts a dedicated server on a temporary data path and then drives it frame by frame
 * to check zombies, animals, flyers, sleeper volumes, the heat map, air drops and ragdoll bodies.
 * StartServer returns GameManager.Instance.World. RunFrames polls a condition between calls to
 * EngineLoop.RunFrame. Spawn, Player and Ring build entities and walls straight in that world. The
 * two tests that join a TestClient first set the SteamGameServer platform to accept tickets, then
 * start the server, and only then connect on port 27110, the port StartServer configures. Several
 * tests save, or stop and start again, to check that sleeper volumes and body layouts come back as
 * they were.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AITests : WorldTestClass
{
    private const ulong AliceId = 76561198000000001;

    /// <summary>
    /// Telnet is off and the port is 27110, which the joining clients connect to. _gameName picks
    /// the save and _world the map, Flatland unless given.
    /// </summary>
    private static World StartServer(string _gameName, string _world = "Flatland")
    {
        TestWorld.UseTempDataPath();
        TestWorld.StartDedicated(TestWorld.Config("TelnetEnabled", "false", "GameWorld", _world, "GameName", _gameName, "ServerPort", "27110"));
        return GameManager.Instance.World;
    }

    /// <summary>Runs server frames until the condition holds, at most _frames of them.</summary>
    private static bool RunFrames(Func<bool> _condition, int _frames = 20000)
    {
        // The condition is checked before each frame, so no frame runs if it already holds. The
        // last call decides the result, so a condition met on the final allowed frame still
        // returns true. With _frames 20 and a condition that never holds, exactly 20 frames run
        // and false is returned; the tests use that as a plain wait.
        for (int i = 0; i < _frames && !_condition(); i++)
        {
            EngineLoop.RunFrame();
        }
        return _condition();
    }

    private static EntityAlive Spawn(World _world, string _class, Vector3 _pos)
    {
        // The cast throws if the named class does not create an EntityAlive. The entity only joins
        // the world in the next step.
        EntityAlive entity = (EntityAlive)EntityFactory.CreateEntity(EntityClass.FromString(_class), _pos);
        _world.SpawnEntityInWorld(entity);
        return entity;
    }

    /// <summary>Blocks of the type around the column, _height high, a ring _radius out.</summary>
    private static void Ring(World _world, Vector3i _centre, int _radius, int _height, string _block)
    {
        // This walks the (2r+1)×(2r+1) square around the centre and keeps only the cells whose
        // larger offset equals _radius, which is the square's outline. Radius 1 gives the 8 cells
        // around the centre, radius 2 gives 16, and radius 0 gives the centre alone. Each kept
        // cell is stacked _height blocks up from _centre.y.
        for (int dx = -_radius; dx <= _radius; dx++)
        {
            for (int dz = -_radius; dz <= _radius; dz++)
            {
                if (Math.Max(Math.Abs(dx), Math.Abs(dz)) == _radius)
                {
                    for (int y = 0; y < _height; y++)
                    {
                        _world.SetBlockRPC(new Vector3i(_centre.x + dx, _centre.y + y, _centre.z + dz), Block.GetBlockValue(_block));
                    }
                }
            }
        }
    }

    [Fact]
    public void BloodMoonZombieTargetsReachesAndDamagesAJoinedPlayerThroughAWall()
    {
        // The platform setting is made before the server starts, so the server is started with it.
        TestClient.SetPlatform("SteamGameServer", "acceptsTickets", true);
        World world = StartServer("Horde");
        using (TestClient client = new TestClient("Alice", AliceId))
        {
            client.Game.Connect(27110);
            Assert.True(client.RunUntil(() => client.Game.LocalPlayerId != -1));
            EntityPlayer player = (EntityPlayer)world.GetEntity(client.Game.LocalPlayerId);
            Vector3i feet = World.worldToBlockPos(player.position);
            // The player's feet cell gets a one-block ring of planks two high, so every cell next
            // to it at feet and head height is wood.
            Ring(world, feet, 1, 2, "woodPlanks");
            TestWorld.Run("st 7 22 0");

            // Two waits follow. First, some zombie must take this player as its attack target.
            // Then the player gets up to 40000 frames to drop below 100 health, and some zombie
            // must end within 2 units of it.
            Assert.True(RunFrames(() => world.Entities.list.OfType<EntityZombie>().Any(_z => _z.GetAttackTarget() == player)));
            Assert.True(RunFrames(() => player.Health < 100, 40000));
            Assert.True(world.Entities.list.OfType<EntityZombie>().Any(_z => _z.GetDistance(player) < 2f));
            // This searches the 3×3 ring at head height (feet.y + 1) for its first air cell,
            // skipping the centre where the player stands. Range(-1, 3) yields -1, 0 and 1. First
            // throws if no plank there was broken.
            Vector3i broken = Enumerable.Range(-1, 3).SelectMany(_dx => Enumerable.Range(-1, 3).Select(_dz => new Vector3i(feet.x + _dx, feet.y + 1, feet.z + _dz)))
                .First(_p => _p != new Vector3i(feet.x, feet.y + 1, feet.z) && world.GetBlock(_p).isair);
            // The client's own copy of the world must also show that cell as type 0.
            Assert.True(client.RunUntil(() => client.Game.GetBlockType(broken.x, broken.y, broken.z) == 0));
        }
    }

    private static EntityPlayer Player(World _world, Vector3 _pos)
    {
        // The player gets the world's next entity id and belongsPlayerId 1, without any joined
        // client. Its chunk observer is added at _pos with the arguments false and 3 and is tied
        // to its entity id.
        EntityPlayer player = (EntityPlayer)EntityFactory.CreateEntity(new EntityCreationData { entityClass = EntityClass.FromString("playerMale"), id = _world.GetNextEntityId(), pos = _pos, belongsPlayerId = 1 });
        _world.SpawnEntityInWorld(player);
        player.ChunkObserver = GameManager.Instance.AddChunkObserver(_pos, false, 3, player.entityId);
        return player;
    }

    [Fact]
    public void ZombieBreaksTheDoorOnItsPathAndFeedsOnTheCorpse()
    {
        World world = StartServer("Door");
        // The result is not asserted; the wait only lets the origin chunk exist before blocks are
        // set in it.
        RunFrames(() => world.GetChunkFromWorldPos(new Vector3i(0, 0, 0)) != null);
        EntityPlayer player = Player(world, new Vector3(0.5f, 60f, 0.5f));
        // A radius-2 ring three high around (0,60,0) runs from x -2 to 2. Its cell at (2,60,0),
        // facing the zombie at x 8.5 on the same z, becomes a door, and the plank above it is
        // cleared.
        Ring(world, new Vector3i(0, 60, 0), 2, 3, "woodPlanks");
        world.SetBlockRPC(new Vector3i(2, 60, 0), Block.GetBlockValue("doorWood"));
        world.SetBlockRPC(new Vector3i(2, 61, 0), BlockValue.Air);
        EntityAlive zombie = Spawn(world, "zombieBoe", new Vector3(8.5f, 60f, 0.5f));
        zombie.SetAttackTarget(player, 2000);
        // The door cell turning to air is taken as the zombie breaking it. The plank beside it at
        // z 1 must still stand.
        Assert.True(RunFrames(() => world.GetBlock(new Vector3i(2, 60, 0)).isair));
        Assert.True(world.GetBlock(new Vector3i(2, 60, 1)).type == Block.GetBlockValue("woodPlanks").type);
        Assert.True(RunFrames(() => player.IsDead(), 40000));
        // After the kill the zombie must be eating in both its entity state and its model's avatar
        // controller, and it must still hold the dead player as its target.
        Assert.True(RunFrames(() => zombie.IsEating && zombie.emodel.avatarController.IsEating));
        Assert.Same(player, zombie.GetAttackTarget());
    }

    [Fact]
    public void NoiseWakesASleeperOfAVolumeThatSpawnedHiddenWhenThePlayerCameNear()
    {
        World world = StartServer("Sleepers");
        RunFrames(() => world.GetChunkFromWorldPos(new Vector3i(8, 0, 0)) != null);
        // The volume spans x 5..11, y 60..63 and z -3..4. Its single spawn point is a lying
        // sleeper at (8,60,0).
        SleeperVolume volume = SleeperVolume.Create(GameStageGroup.defaultGroupName, new Vector3i(5, 60, -3), new Vector3i(11, 63, 4), Vector3i.zero, null);
        BlockValue sleeper = Block.GetBlockValue("sleeperLie");
        volume.AddSpawnPoint(8, 60, 0, (BlockSleeper)Block.list[sleeper.type], sleeper);
        world.sleeperVolumes.Add(volume);
        // This builds a plank wall at x 6, y 60..63, z -3..3, between the sleeper at x 8 and the
        // spot at x 1.5 where the player is placed later.
        for (int y = 60; y < 64; y++)
        {
            for (int z = -3; z < 4; z++)
            {
                world.SetBlockRPC(new Vector3i(6, y, z), Block.GetBlockValue("woodPlanks"));
            }
        }
        // Twenty frames with no player in the world must spawn no zombie.
        RunFrames(() => false, 20);
        Assert.Empty(world.Entities.list.OfType<EntityZombie>());
        EntityPlayer player = Player(world, new Vector3(1.5f, 60f, 0.5f));
        // Once the player exists, the volume must spawn a zombie that is a sleeper, asleep, and at
        // the spawn point.
        Assert.True(RunFrames(() => world.Entities.list.OfType<EntityZombie>().Any()));
        EntityZombie zombie = world.Entities.list.OfType<EntityZombie>().First();
        Assert.True(zombie.IsSleeper && zombie.IsSleeping && zombie.SleeperSpawnPosition == new Vector3(8f, 60f, 0f));
        // Fifty quiet frames leave it asleep. The noise must then wake it within 200 frames, with
        // the player as its target.
        RunFrames(() => false, 50);
        Assert.True(zombie.IsSleeping);
        player.Stealth.NotifyNoise(60f, 20f, 10);
        Assert.True(RunFrames(() => !zombie.IsSleeping && zombie.GetAttackTarget() == player, 200));

        // Loading a new World from the same game name must bring back exactly one sleeper volume,
        // and that volume must contain the spawn cell.
        world.SaveWorld();
        World loaded = new World("Flatland", "Sleepers");
        Assert.Single(loaded.sleeperVolumes);
        Assert.True(loaded.sleeperVolumes[0].Contains(8, 60, 0));
        loaded.Cleanup();
    }

    [Fact]
    public void GeneratedWorldsHutWakesItsSleeperWhenAJoinedPlayerComesNearAndKeepsItsVolumeOverASave()
    {
        TestClient.SetPlatform("SteamGameServer", "acceptsTickets", true);
        World world = StartServer("Hut", "Valley");
        SleeperVolume volume;
        using (TestClient client = new TestClient("Alice", AliceId))
        {
            client.Game.Connect(27110);
            Assert.True(client.RunUntil(() => client.Game.LocalPlayerId != -1));
            Entity player = world.GetEntity(client.Game.LocalPlayerId);
            // This picks the first volume whose chunk is loaded and whose min corner lies over 20
            // units from the player. First throws if there is none.
            volume = world.sleeperVolumes.First(_v => world.GetChunkFromWorldPos(_v.mins) != null && Vector3.Distance(_v.mins.ToVector3(), player.position) > 20f);
            // The sleeper is looked for two cells in on x and z and one up from the volume's min
            // corner, and that cell must be air.
            Vector3 sleeper = (volume.mins + new Vector3i(2, 1, 2)).ToVector3();
            Assert.True(world.GetBlock(new Vector3i(sleeper)).isair);
            // The zombie is found by its spawn position, and Vector3 == accepts a squared
            // difference below 1e-10.
            Func<EntityZombie> hutZombie = () => world.Entities.list.OfType<EntityZombie>().FirstOrDefault(_z => _z.IsSleeper && _z.SleeperSpawnPosition == sleeper);
            Assert.Null(hutZombie());
            // No package brings a client's moves to the server: its copy of the player comes to the hut's corner.
            player.SetPosition(new Vector3(volume.mins.x - 1.5f, volume.mins.y, volume.mins.z - 1.5f));
            // Moving the player must make the sleeper spawn, and it must still be asleep.
            Assert.True(client.RunUntil(() => hutZombie() != null));
            Assert.True(hutZombie().IsSleeping);
        }
        // After the stop, a new start of the same game must load one volume with exactly the same
        // min and max corners.
        TestWorld.Stop();

        world = StartServer("Hut", "Valley");
        Assert.Single(world.sleeperVolumes, _v => _v.mins == volume.mins && _v.maxs == volume.maxs);
    }

    /// <summary>An expired near noise must not hide a far one that is still heard.</summary>
    [Fact]
    public void StealthKeepsItsNoisesByRangeWhenOneExpires()
    {
        World world = StartServer("Stealth");
        EntityPlayer player = Player(world, new Vector3(0.5f, 60f, 0.5f));
        EntityAlive zombie = Spawn(world, "zombieCrawler", new Vector3(15.5f, 60f, 0.5f));
        // The three noises have first values 5, 7 and 9, second values 5, 10 and 20, and third
        // values 1, 100 and 100. After one Tick of 1, the zombie 15 units off must hold the volume
        // 9 and the player as its noise source.
        player.Stealth.NotifyNoise(5f, 5f, 1);
        player.Stealth.NotifyNoise(7f, 10f, 100);
        player.Stealth.NotifyNoise(9f, 20f, 100);
        player.Stealth.Tick(player, 1);
        Assert.Equal(9f, zombie.noisePlayerVolume);
        Assert.Same(player, zombie.noisePlayer);
    }

    /// <summary>Chunks -1 and 1 lie in different areas of the heat map; an area at 100 sends a scout to the loudest event.</summary>
    [Fact]
    public void HeatMapKeepsAreasApartAndSendsAScoutAtOneHundred()
    {
        World world = StartServer("Heat");
        GameStats.Set(EnumGameStats.ZombieHordeMeter, true);
        GameStats.Set(EnumGameStats.IsSpawnEnemies, true);
        Player(world, new Vector3(0.5f, 60f, 0.5f));
        RunFrames(() => world.GetChunkFromWorldPos(new Vector3i(40, 0, 40)) != null);
        AIDirectorChunkEventComponent heat = world.aiDirector.GetComponent<AIDirectorChunkEventComponent>();
        // A campfire event of 60 at x -10 must read back as 60 at x -70 and as 0 at x 10.
        heat.NotifyEvent(new AIDirectorChunkEvent(EnumAIDirectorChunkEvent.Campfire, new Vector3i(-10, 60, 5), 60f, world.worldTime + 1000));
        Assert.Equal(0f, heat.GetChunkActivityLevel(new Vector3i(10, 60, 5)));
        Assert.Equal(60f, heat.GetChunkActivityLevel(new Vector3i(-70, 60, 5)));
        // Adding 50 takes the area from 60 to 110, past 100. The area then reads 0, and a zombie
        // must come to investigate (-10, 60, 5), the spot of the louder campfire event.
        heat.NotifyEvent(new AIDirectorChunkEvent(EnumAIDirectorChunkEvent.Sound, new Vector3i(-12, 60, 4), 50f, world.worldTime + 1000));
        Assert.Equal(0f, heat.GetChunkActivityLevel(new Vector3i(-10, 60, 5)));
        Assert.True(RunFrames(() => world.Entities.list.OfType<EntityZombie>().Any(_z => _z.InvestigatePosition == new Vector3(-10f, 60f, 5f))));
    }

    /// <summary>A single drop lands on the middle of its flight line.</summary>
    [Fact]
    public void AirDropPlaneFliesAndItsSingleCrateLandsMidway()
    {
        string data = TestWorld.UseTempDataPath();
        string mapInfo = System.IO.Path.Combine(data, "Worlds", "Flatland", "map_info.xml");
        // The map size is rewritten from 1024 to 8192 in the temp copy of map_info.xml, before the
        // server reads it.
        System.IO.File.WriteAllText(mapInfo, System.IO.File.ReadAllText(mapInfo).Replace("size=\"1024\"", "size=\"8192\""));
        TestWorld.StartDedicated(TestWorld.Config("TelnetEnabled", "false", "GameWorld", "Flatland", "GameName", "Drop"));
        World world = GameManager.Instance.World;
        Player(world, new Vector3(0.5f, 60f, 0.5f));
        TestWorld.Run("st 4 11 59");
        // Thirty units of world time and one frame come before the component's private
        // activeAirDrop is read. It must already exist, or the next line throws.
        world.worldTime += 30;
        AIDirectorAirDropComponent component = world.aiDirector.GetComponent<AIDirectorAirDropComponent>();
        EngineLoop.RunFrame();
        // Reflection walks activeAirDrop, then its first flight's start and end, then that
        // flight's first drop's position.
        object airDrop = typeof(AIDirectorAirDropComponent).GetField("activeAirDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(component);
        System.Collections.IList flights = (System.Collections.IList)airDrop.GetType().GetField("flights", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(airDrop);
        object flight = flights[0];
        Vector3 start = (Vector3)flight.GetType().GetField("start").GetValue(flight);
        Vector3 end = (Vector3)flight.GetType().GetField("end").GetValue(flight);
        object drop = ((System.Collections.IList)flight.GetType().GetField("drops").GetValue(flight))[0];
        Vector3 position = (Vector3)drop.GetType().GetField("position").GetValue(drop);
        // Only x and z count here. With precision 0, xUnit rounds both distances to whole numbers
        // before comparing. For example, 3071.4 and 3070.6 both round to 3071 and pass.
        Assert.Equal(Vector2.Distance(new Vector2(start.x, start.z), new Vector2(position.x, position.z)), Vector2.Distance(new Vector2(end.x, end.z), new Vector2(position.x, position.z)), 0);
        // Each frame also calls Tick(5.0) on the component, for up to 3000 frames, until a crate
        // exists. Then there must be exactly one plane and exactly one crate, and the crate must
        // reach the ground.
        Assert.True(RunFrames(() => { component.Tick(5.0); return world.Entities.list.OfType<EntitySupplyCrate>().Any(); }, 3000));
        Assert.Single(world.Entities.list.OfType<EntitySupplyPlane>());
        EntitySupplyCrate crate = world.Entities.list.OfType<EntitySupplyCrate>().Single();
        Assert.True(RunFrames(() => crate.onGround));
    }

    [Fact]
    public void GeneratedWorldSpawnsItsBiomesZombiesNearAPlayerAtNight()
    {
        World world = StartServer("Biomes", "Valley");
        TestWorld.Run("st 2 1 0");
        RunFrames(() => world.GetChunkFromWorldPos(new Vector3i(0, 0, 0)) != null);
        // The player stands one above the terrain height at (0,0).
        EntityPlayer player = Player(world, new Vector3(0.5f, world.GetHeight(0, 0) + 1, 0.5f));
        // The first zombie that is not a sleeper must lie between 23 and 41 units from the player,
        // measured on x and z only.
        Assert.True(RunFrames(() => world.Entities.list.OfType<EntityZombie>().Any(_z => !_z.IsSleeper), 100000));
        EntityZombie zombie = world.Entities.list.OfType<EntityZombie>().First(_z => !_z.IsSleeper);
        Assert.InRange(new Vector2(zombie.position.x - player.position.x, zombie.position.z - player.position.z).magnitude, 23f, 41f);
        EngineLoop.RunFrame();
        // After one more frame, the EnemyCount stat must equal the number of EntityEnemy in the
        // world.
        Assert.Equal(GameStats.GetInt(EnumGameStats.EnemyCount), world.Entities.list.OfType<EntityEnemy>().Count());
    }

    [Fact]
    public void RabbitFleesFromAPlayerAndHunterAttacksThem()
    {
        World world = StartServer("Animals");
        RunFrames(() => world.GetChunkFromWorldPos(new Vector3i(0, 0, 0)) != null);
        EntityPlayer player = Player(world, new Vector3(0.5f, 60f, 0.5f));
        EntityAlive rabbit = Spawn(world, "animalRabbit", new Vector3(3.5f, 60f, 0.5f));
        // The rabbit starts 3 units away and must get more than 8 away, with a maximum home
        // distance of 10.
        Assert.True(RunFrames(() => rabbit.GetDistance(player) > 8f && rabbit.getMaximumHomeDistance() == 10, 5000));
        EntityAlive dog = Spawn(world, "zombieDog", new Vector3(-6.5f, 60f, 0.5f));
        // The dog starts 7 units away on the other side and must hurt the player. The player must
        // then record the dog as its revenge target.
        Assert.True(RunFrames(() => player.Health < 100, 5000));
        Assert.Same(dog, player.GetRevengeTarget());
    }

    [Fact]
    public void VultureFliesAtAPlayerItSeesAndTheCrawlerHasItsSmallBox()
    {
        World world = StartServer("Flyers");
        RunFrames(() => world.GetChunkFromWorldPos(new Vector3i(0, 0, 0)) != null);
        EntityPlayer player = Player(world, new Vector3(0.5f, 60f, 0.5f));
        EntityAlive vulture = Spawn(world, "animalVulture", new Vector3(10.5f, 66f, 0.5f));
        // The vulture starts 10 across and 6 up. It must take the player as its revenge target
        // within 100 frames and then damage it.
        Assert.True(RunFrames(() => vulture.GetRevengeTarget() == player, 100));
        Assert.True(RunFrames(() => player.Health < 100, 20000));
        BoxCollider box = Spawn(world, "zombieCrawler", new Vector3(20.5f, 60f, 0.5f)).GetComponent<BoxCollider>();
        // Assert.Equal goes through IEquatable Equals, which compares exactly, not within the
        // tolerance of ==.
        Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), box.size);
    }

    [Fact]
    public void BodyCollidersOfTheLayoutTurnToRagdollOnDeathAndTheLayoutsSaveAsRead()
    {
        World world = StartServer("Bodies");
        EntityAlive zombie = Spawn(world, "zombieBoe", new Vector3(0.5f, 60f, 0.5f));
        GameObject spine = new GameObject("Spine");
        // The spine child sits under the pelvis bone and has a capsule and a rigidbody. One frame
        // later its collider must be enabled and its body kinematic.
        spine.transform.SetParent(zombie.emodel.bipedPelvisTransform, false);
        CapsuleCollider capsule = spine.AddComponent<CapsuleCollider>();
        capsule.radius = 0.2f;
        Rigidbody body = spine.AddComponent<Rigidbody>();
        EngineLoop.RunFrame();
        Assert.True(capsule.enabled && body.isKinematic);
        // Death must put the spine on layer 17 and make its body non-kinematic. Setting all
        // colliders to ragdoll mode and then the torso to collision mode puts it on layer 0 and
        // keeps its radius.
        zombie.Kill(DamageResponse.New(true));
        Assert.Equal(17, spine.layer);
        Assert.False(body.isKinematic);
        zombie.PhysicsBody.SetColliderMode(EnumColliderType.All, EnumColliderMode.Radgdoll);
        zombie.PhysicsBody.SetColliderMode(EnumColliderType.Torso, EnumColliderMode.Collision);
        Assert.Equal(0, spine.layer);
        Assert.Equal(0.2f, capsule.radius);

        // The layouts are saved into the temp folder and then loaded back. Each layout's name,
        // collider count and first collider's RagdollScale must match, and reading Colliders[0]
        // throws for a layout with no colliders.
        string file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(TestWorld.TempFile("x", "")), "physicsbodies.xml");
        string[] before = PhysicsBodyLayout.BodyLayouts.Select(_l => _l.Name + ":" + _l.Colliders.Count + ":" + _l.Colliders[0].RagdollScale).ToArray();
        PhysicsBodiesFromXml.Save(file);
        Assert.True(PhysicsBodiesFromXml.Load(new XmlFile(System.IO.Path.GetDirectoryName(file), "physicsbodies")));
        Assert.Equal(before, PhysicsBodyLayout.BodyLayouts.Select(_l => _l.Name + ":" + _l.Colliders.Count + ":" + _l.Colliders[0].RagdollScale).ToArray());
    }
}
