using System;
using UnityEngine;

/// <summary>
/// The game's network side. StartServers starts the server's game: the world the GameWorld and
/// GameName settings name, with the area around the world's centre kept loaded. Listening for
/// players comes with the networking issue.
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
        this.bServer = true;
        GameManager.Instance.World = world;
        world.m_ChunkManager.AddChunkObserver(Vector3.zero, false, kSpawnAreaViewDim, -1);
        GameManager.Instance.gameStateManager.StartGame();
        return NetworkConnectionError.NoError;
    }
}
