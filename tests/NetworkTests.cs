using System.Linq;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    private const ulong AliceId = 76561198000000001;

    private static void StartServer(params string[] _settings)
    {
        TestWorld.UseTempDataPath();
        TestWorld.StartDedicated(TestWorld.Config(new[] { "GameWorld", "Flatland", "GameName", "Net", "ServerPort", "27100" }.Concat(_settings).ToArray()));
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
            world.SetBlockRPC(new Vector3i(3, 70, 3), new BlockValue((uint)stone));
            Assert.True(client.RunUntil(() => client.Game.GetBlockType(3, 70, 3) == stone));
            client.Game.SetBlock(4, 71, 4, stone);
            Assert.True(client.RunUntil(() => world.GetBlock(new Vector3i(4, 71, 4)).type == stone));

            ConnectionManager.Instance.SendPackage(new NetPackageTeleportPlayer(new Vector3(20f, 65f, -7f)), false, alice.entityId);
            Assert.True(client.RunUntil(() => client.Game.LocalPlayerPosition == new Vector3(20f, 65f, -7f).ToString()));
        }
        EngineLoop.RunFrame();
        Assert.Empty(ConnectionManager.Instance.Clients.List);
        Assert.Null(world.GetEntity(2));
        TestClient.SetPlatform("SteamGameServer", "acceptsTickets", false);
        TestWorld.Stop();
    }
}
