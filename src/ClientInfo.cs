using Steamworks;
using UnityEngine;

/// <summary>
/// A connected player: its ids on each layer of the network, and its name.
/// </summary>
public class ClientInfo
{
    public int entityId = -1;
    public string playerId;
    public string playerName;
    public NetworkPlayer networkPlayer;
    public CSteamID steamId = CSteamID.Nil;
    public int unetConnectionId = -1;
}
