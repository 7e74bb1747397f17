/*
 * Runs a dedicated server in the test process and joins TestClient instances to it on port 27100,
 * checking what crosses the network. The checks cover join and leave, blocks both ways, teleports,
 * refused tickets and the whitelist, server chat, treasure point replies, anti-cheat kicks, a
 * command-line join with an air drop, entity state, weather, and the byte round trip of a package.
 * StartServer gives each test its own data folder and a Flatland world with anti-cheat off, and
 * Join connects and waits for a player id. Most tests first make the platform's game server accept
 * auth tickets, without which no client stays connected.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NetworkTests : WorldTestClass
{
    private const ulong AliceId = 76561198000000001;
    private const ulong BobId = 76561198000000002;

    private static void Join(TestClient _client)
    {
        // LocalPlayerId stays -1 until the server has spawned the client's player, so it marks a
        // finished join.
        _client.Game.Connect(27100);
        Assert.True(_client.RunUntil(() => _client.Game.LocalPlayerId != -1));
    }

    private static void StartServer(params string[] _settings)
    {
        TestWorld.UseTempDataPath();
        // Extra settings are appended after the defaults, which is how a test passes another
        // GameWorld or EACEnabled value.
        TestWorld.StartDedicated(TestWorld.Config(new[] { "GameWorld", "Flatland", "GameName", "Net", "ServerPort", "27100", "EACEnabled", "false" }.Concat(_settings).ToArray()));
    }

    [Fact]
    public void PlayerJoinsTheServerAndBlocksAndTeleportCrossTheNetwork()
    {
        TestClient.SetPlatform("SteamGameServer", "acceptsTickets", true);
        StartServer();
        World world = GameManager.Instance.World;
        using (TestClient client = new TestClient("Alice", AliceId))
        {
            client.Game.Connect(27100);
            Assert.True(client.RunUntil(() => client.Game.LocalPlayerId != -1));
            ClientInfo alice = ConnectionManager.Instance.Clients.List.Single();
            Assert.Equal("Alice", alice.playerName);
            Assert.IsType<EntityPlayer>(world.GetEntity(client.Game.LocalPlayerId));

            int stone = Block.GetBlockValue("terrStone").type;
            // A block set on the server must reach the client, and one set by the client must
            // reach the server; each side is polled because the update arrives over later frames.
            world.SetBlockRPC(new Vector3i(3, 70, 3), new BlockValue((uint)stone));
            Assert.True(client.RunUntil(() => client.Game.GetBlockType(3, 70, 3) == stone));
            client.Game.SetBlock(4, 71, 4, stone);
            Assert.True(client.RunUntil(() => world.GetBlock(new Vector3i(4, 71, 4)).type == stone));

            ConnectionManager.Instance.SendPackage(new NetPackageTeleportPlayer(new Vector3(20f, 65f, -7f)), false, alice.entityId);
            Assert.True(client.RunUntil(() => client.Game.LocalPlayerPosition == new Vector3(20f, 65f, -7f).ToString()));
        }
        // After the client is disposed, one server frame removes its connection and its player
        // entity.
        EngineLoop.RunFrame();
        Assert.Empty(ConnectionManager.Instance.Clients.List);
        Assert.Null(world.GetEntity(2));
    }

    [Fact]
    public void RefusedTicketsAndTheWhitelistKeepPlayersOut()
    {
        StartServer();
        using (TestClient alice = new TestClient("Alice", AliceId))
        using (TestClient bob = new TestClient("Bob", BobId))
        {
            // Without accepted tickets the join ends in a disconnect and leaves no client and no
            // entity behind.
            alice.Game.Connect(27100);
            Assert.True(alice.RunUntil(() => alice.Game.LogLines("Disconnected from server").Length > 0 && ConnectionManager.Instance.Clients.Count == 0));
            Assert.Equal(0, GameManager.Instance.World.Entities.Count);

            TestClient.SetPlatform("SteamGameServer", "acceptsTickets", true);
            Join(alice);
            // Once tickets are accepted and the first player is whitelisted, a second player who
            // is not on the list is disconnected, while the client count stays at 1.
            Assert.Contains("Added player with SteamId " + AliceId, TestWorld.Run("whitelist add Alice"));
            bob.Game.Connect(27100);
            Assert.True(bob.RunUntil(() => bob.Game.LogLines("Disconnected from server").Length > 0 && ConnectionManager.Instance.Clients.Count == 1));
            Assert.Equal("Alice", ConnectionManager.Instance.Clients.List.Single().playerName);
            Assert.Equal(1, GameManager.Instance.World.Entities.Count);
        }
    }

    [Fact]
    public void ServerMessageAndTreasurePointRepliesReachThePlayer()
    {
        TestClient.SetPlatform("SteamGameServer", "acceptsTickets", true);
        StartServer();
        using (TestClient alice = new TestClient("Alice", AliceId))
        {
            Join(alice);
            // The double space in the command text reaches the client as a single space.
            TestWorld.Run("servermessage hello  all of you");
            Assert.True(alice.RunUntil(() => alice.Game.LogLines("Chat (from 'Server'): hello all of you").Length == 1));

            alice.Game.RequestTreasurePoint(100000);
            Assert.True(alice.RunUntil(() => alice.Game.TreasurePoint != null));
            Assert.True(int.Parse(alice.Game.TreasurePoint.Split(' ')[1]) <= 0);
        }
    }

    [Fact]
    public void AntiCheatAuthenticatesJoiningPlayersAndItsKickDisconnects()
    {
        TestClient.SetPlatform("SteamGameServer", "acceptsTickets", true);
        StartServer("EACEnabled", "true");
        using (TestClient alice = new TestClient("Alice", AliceId))
        {
            Join(alice);
            ClientInfo cInfo = ConnectionManager.Instance.Clients.List.Single();
            // A violation status with its kick flag set is passed to the private status handler by
            // reflection; the client is then disconnected and its player removed.
            var kick = new EasyAntiCheat.Server.Hydra.ClientStatusUpdate<ClientInfo>(cInfo, EasyAntiCheat.Server.ClientStatus.ClientViolation, true, "speed", null);
            typeof(EACServer).GetMethod("UserStatusHandler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(EACServer.Instance, new object[] { kick });
            Assert.True(alice.RunUntil(() => !alice.Game.IsConnected));
            Assert.Equal(0, GameManager.Instance.World.Entities.Count);
        }
    }

    /// <summary>
    /// A player who starts the client with +connect and +password joins through the menu's connect path
    /// after the login. The AI director runs on the server only: its air drop's plane spawns for the
    /// joined player under an id of its own and reaches the client, which makes no air drop itself.
    /// </summary>
    [Fact]
    public void PlayerJoinsFromTheCommandLineAndTheServersAirDropReachesItsClient()
    {
        TestClient.SetPlatform("SteamGameServer", "acceptsTickets", true);
        string data = TestWorld.UseTempDataPath();
        string mapInfo = System.IO.Path.Combine(data, "Worlds", "Flatland", "map_info.xml");
        // The size attribute in the world's map_info.xml is changed before the server starts, so
        // the server reads the new value.
        System.IO.File.WriteAllText(mapInfo, System.IO.File.ReadAllText(mapInfo).Replace("size=\"1024\"", "size=\"8192\""));
        TestWorld.StartDedicated(TestWorld.Config("GameWorld", "Flatland", "GameName", "Net", "ServerPort", "27100", "EACEnabled", "false", "ServerPassword", "secret"));
        System.IO.File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, "Profiles.sdf"), "Alice");
        World world = GameManager.Instance.World;
        try
        {
            using (TestClient alice = new TestClient("Alice", AliceId, "+connect", "127.0.0.1:27100", "+password", "secret"))
            {
                Assert.True(alice.RunUntil(() => alice.Game.LocalPlayerId != -1));
                // The st command sets the world time and 30 more is added; each poll then ticks
                // the air drop component by 5 until a supply plane exists on the server and the
                // client describes it.
                TestWorld.Run("st 4 11 59");
                world.worldTime += 30;
                AIDirectorAirDropComponent airDrop = world.aiDirector.GetComponent<AIDirectorAirDropComponent>();
                Assert.True(alice.RunUntil(() =>
                {
                    airDrop.Tick(5.0);
                    EntitySupplyPlane plane = world.Entities.list.OfType<EntitySupplyPlane>().FirstOrDefault();
                    return plane != null && alice.Game.DescribeEntity(plane.entityId) == "supplyPlane";
                }));
                Assert.NotEqual(alice.Game.LocalPlayerId, world.Entities.list.OfType<EntitySupplyPlane>().Single().entityId);
                Assert.Empty(alice.Game.LogLines("Creating air drop"));
            }
        }
        finally
        {
            // The server password is a shared preference, so it is cleared again.
            GamePrefs.Set(EnumGamePrefs.ServerPassword, string.Empty);
        }
    }

    /// <summary>Entities of the server, their sleep and attack target, and their leaving reach a joined client.</summary>
    [Fact]
    public void ServerEntitiesTheirSleepTargetAndRemovalReachAJoinedClient()
    {
        TestClient.SetPlatform("SteamGameServer", "acceptsTickets", true);
        StartServer();
        World world = GameManager.Instance.World;
        using (TestClient alice = new TestClient("Alice", AliceId))
        {
            Join(alice);
            EntityPlayer player = (EntityPlayer)world.GetEntity(alice.Game.LocalPlayerId);
            // The zombie spawns 30 units along x from the player; DescribeEntity gives the class
            // name, whether it sleeps and its attack target id, where -1 means no target.
            EntityAlive zombie = (EntityAlive)EntityFactory.CreateEntity(EntityClass.FromString("zombieBoe"), player.position + new Vector3(30f, 0f, 0f));
            world.SpawnEntityInWorld(zombie);
            zombie.TriggerSleeperPose(2);
            Assert.True(alice.RunUntil(() => alice.Game.DescribeEntity(zombie.entityId) == "zombieBoe True -1"));
            // Waking the zombie and targeting the player change both fields on the client;
            // removing it on the server makes the client's description null.
            zombie.ConditionalTriggerSleeperWakeUp();
            zombie.SetAttackTarget(player, 200);
            Assert.True(alice.RunUntil(() => alice.Game.DescribeEntity(zombie.entityId) == "zombieBoe False " + player.entityId));
            world.RemoveEntity(zombie.entityId, EnumRemoveEntityReason.Unloaded);
            Assert.True(alice.RunUntil(() => alice.Game.DescribeEntity(zombie.entityId) == null));
        }
    }

    /// <summary>A joined client gets the server's weather and shows that of the biome it stands in.</summary>
    [Fact]
    public void JoinedClientGetsTheServersWeatherOfItsBiome()
    {
        TestClient.SetPlatform("SteamGameServer", "acceptsTickets", true);
        StartServer("GameWorld", "Valley");
        try
        {
            foreach (WeatherPackage weather in WeatherManager.GetServerPackages(GameManager.Instance.World))
            {
                // Each biome's package gets a temperature of 50 plus its biome id, so biomes
                // differ; for a biome with id 3 the client should show 53.
                weather.param[(int)WeatherCondition.WeatherParam.Temperature] = 50f + weather.biomeID;
            }
            using (TestClient alice = new TestClient("Alice", AliceId))
            {
                Join(alice);
                EntityPlayer player = (EntityPlayer)GameManager.Instance.World.GetEntity(alice.Game.LocalPlayerId);
                // The expected value comes from the server's biome under the player's x and z.
                float expected = 50f + GameManager.Instance.World.GetBiome((int)player.position.x, (int)player.position.z).m_Id;
                Assert.True(alice.RunUntil(() => alice.Game.Temperature == expected));
            }
        }
        finally
        {
            // The biome weather array is static, so it is cleared for later tests.
            System.Array.Clear(WeatherManager.biomeWeather, 0, WeatherManager.biomeWeather.Length);
        }
    }

    [Fact]
    public void PackagesAreReadBackFromTheirBytes()
    {
        // One block change, serialized, parsed back and serialized again, must give the same
        // bytes.
        NetPackageSetBlock setBlock = new NetPackageSetBlock(null, new System.Collections.Generic.List<BlockChangeInfo> { new BlockChangeInfo(0, new Vector3i(1, -2, 3), new BlockValue(0x1234)) }, 7);
        NetPackageSetBlock back = (NetPackageSetBlock)NetPackageManager.ParsePackage(NetPackageManager.ToBytes(setBlock));
        Assert.Equal(NetPackageManager.ToBytes(setBlock), NetPackageManager.ToBytes(back));
        // A lone 255 byte is rejected with InvalidDataException.
        Assert.Throws<System.IO.InvalidDataException>(() => NetPackageManager.ParsePackage(new byte[] { 255 }));
        // Weather that arrives before the world's biomes are known is read without throwing.
        NetPackageManager.ParsePackage(new byte[] { (byte)NetPackageType.Weather, 1, 2, 3 });
    }
}
