using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's connections. On a server it keeps the connected clients (found by their ids) and sends
/// them packages; on a client it joins a server and sends it packages. Received packages are read back
/// and processed on the main thread with the GameManager as their callbacks. The network's connect and
/// disconnect messages reach it as they reach every behaviour.
/// </summary>
public class ConnectionManager : SingletonMonoBehaviour<ConnectionManager>
{
    public readonly ClientInfoCollection Clients = new ClientInfoCollection();

    /// <summary>Closes the connections when the game ends.</summary>
    protected override void singletonDestroy()
    {
        Network.Disconnect();
    }

    public ClientInfo GetClientInfoForPlayerId(string _playerId)
    {
        return this.Clients.ByPlayerId(_playerId);
    }

    public List<ClientInfo> GetClients()
    {
        return this.Clients.List;
    }

    /// <summary>Joins the game server the info names; the login follows once connected.</summary>
    public void Connect(GameServerInfo _gameServerInfo)
    {
        string ip = _gameServerInfo.GetValue(GameInfoString.IP);
        int port = _gameServerInfo.GetValue(GameInfoInt.Port);
        Log.Out("Connecting to server " + ip + ":" + port);
        EACClient.Instance.OnConnectingToServer();
        Network.Connect(ip, port, _gameServerInfo.GetPassword());
    }

    /// <summary>The server drops a client.</summary>
    public void DisconnectClient(ClientInfo _cInfo)
    {
        Network.CloseConnection(_cInfo.networkPlayer, true);
    }

    /// <summary>
    /// Sends the package to the clients that the filters leave: only those playing an entity; only the
    /// one playing _attachedToEntityId; all but the one playing _allButAttachedToEntityId; only those
    /// within _range blocks of the entity _entitiesInRangeOfEntity (-1: no filter).
    /// </summary>
    public void SendPackage(NetPackage _package, bool _onlyClientsAttachedToAnEntity = false, int _attachedToEntityId = -1, int _allButAttachedToEntityId = -1, int _entitiesInRangeOfEntity = -1, int _range = -1)
    {
        World world = GameManager.Instance.World;
        Entity center = _entitiesInRangeOfEntity == -1 || world == null ? null : world.GetEntity(_entitiesInRangeOfEntity);
        foreach (ClientInfo cInfo in this.Clients.List.ToArray())
        {
            if ((_onlyClientsAttachedToAnEntity && cInfo.entityId == -1)
                || (_attachedToEntityId != -1 && cInfo.entityId != _attachedToEntityId)
                || (_allButAttachedToEntityId != -1 && cInfo.entityId == _allButAttachedToEntityId))
            {
                continue;
            }
            if (_entitiesInRangeOfEntity != -1)
            {
                Entity entity = world == null ? null : world.GetEntity(cInfo.entityId);
                if (center == null || entity == null || entity.GetDistanceSq(center) > (float)_range * _range)
                {
                    continue;
                }
            }
            cInfo.SendPackage(_package);
        }
    }

    /// <summary>A client sends the package to its server; every package goes out at once, so _flush changes nothing.</summary>
    public void SendToServer(NetPackage _package, bool _flush)
    {
        NetworkPlayer[] server = Network.connections;
        if (Network.isClient && server.Length > 0)
        {
            NetworkCommonUnity.Send(server[0], NetPackageManager.ToBytes(_package));
        }
    }

    /// <summary>Reads the package that arrived and processes it; a server takes packages from its clients only.</summary>
    public void ProcessData(byte[] _data, NetworkPlayer _sender)
    {
        try
        {
            NetPackage package = NetPackageManager.ParsePackage(_data);
            if (Steam.Network.IsServer)
            {
                package.Sender = this.Clients.ByNetworkPlayer(_sender);
                if (package.Sender == null)
                {
                    return;
                }
            }
            package.ProcessPackage(GameManager.Instance.World, GameManager.Instance);
        }
        catch (Exception e)
        {
            Log.Error("Failed to process a package from " + _sender + ": " + e.Message);
            Log.Exception(e);
        }
    }

    private void OnPlayerConnected(NetworkPlayer _networkPlayer)
    {
        ClientInfo cInfo = new ClientInfo { networkPlayer = _networkPlayer, ip = _networkPlayer.ipAddress };
        this.Clients.Add(cInfo);
        Log.Out("Client connected from " + cInfo.ip);
    }

    private void OnPlayerDisconnected(NetworkPlayer _networkPlayer)
    {
        ClientInfo cInfo = this.Clients.ByNetworkPlayer(_networkPlayer);
        if (cInfo != null)
        {
            GameManager.Instance.PlayerDisconnected(cInfo, false);
            this.Clients.Remove(cInfo);
        }
    }

    private void OnConnectedToServer()
    {
        Log.Out("Connected to server");
        Steam.Authentication.Client.OnConnectedToServer();
    }

    private void OnDisconnectedFromServer(NetworkDisconnection _info)
    {
        EACClient.Instance.OnDisconnectedFromServer();
        GameManager.Instance.DisconnectedFromServer(_info);
    }

    private void OnFailedToConnect(NetworkConnectionError _error)
    {
        Log.Out("Connecting to server failed: " + _error);
    }
}
