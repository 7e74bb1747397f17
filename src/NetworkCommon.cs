using System;
using UnityEngine;

/// <summary>
/// The game's network side. StartServers starts the server's game: the world the GameWorld and
/// GameName settings name, with the area around the world's centre kept loaded; then it listens for
/// players on ServerPort (with the ServerPassword) and starts the anti-cheat server. On a client the
/// local player then joins that game.
/// </summary>
public class NetworkCommon
{
    /// <summary>Chunks kept loaded around the world's centre on a server, in each direction.</summary>
    private const int kSpawnAreaViewDim = 2;

    private bool bServer;

    public bool IsServer
    {
        get { return this.bServer; }
    }

    public void InitCallbacks(bool _dedicated)
    {
    }

    public NetworkConnectionError StartServers(string _password)
    {
        World world;
        try
        {
            world = new World(GamePrefs.GetString(EnumGamePrefs.GameWorld), GamePrefs.GetString(EnumGamePrefs.GameName));
        }
        catch (Exception e)
        {
            Log.Error("Starting the world failed: " + e.Message);
            return NetworkConnectionError.IncorrectParameters;
        }
        // The connection manager takes the players' connect and disconnect messages from here on.
        ConnectionManager connections = ConnectionManager.Instance;
        Network.incomingPassword = _password ?? string.Empty;
        NetworkConnectionError error = Network.InitializeServer(GamePrefs.GetInt(EnumGamePrefs.ServerMaxPlayerCount), GamePrefs.GetInt(EnumGamePrefs.ServerPort), false);
        if (error != NetworkConnectionError.NoError)
        {
            Log.Error("Listening on port {0} failed: {1}", GamePrefs.GetInt(EnumGamePrefs.ServerPort), error);
            world.Cleanup();
            return error;
        }
        Log.Out("Listening for players on {0}:{1}", GamePrefs.GetString(EnumGamePrefs.ServerIP), GamePrefs.GetInt(EnumGamePrefs.ServerPort));
        this.bServer = true;
        GameManager gm = GameManager.Instance;
        gm.World = world;
        world.m_ChunkManager.AddChunkObserver(Vector3.zero, false, kSpawnAreaViewDim, -1);
        EACServer.Instance.OnStartAsServer(gm.AuthenticationSuccessful, gm.KickPlayer);
        gm.gameStateManager.StartGame();
        if (!GameManager.IsDedicatedServer)
        {
            gm.JoinLocalPlayer();
        }
        return NetworkConnectionError.NoError;
    }
}
