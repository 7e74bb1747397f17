using Steamworks;
using UnityEngine;

/// <summary>
/// A connected player: its ids on each layer of the network, its name and address, and the platform
/// ticket it proved its id with.
/// </summary>
public class ClientInfo
{
    public int entityId = -1;
    public string playerId;
    public string playerName;
    public NetworkPlayer networkPlayer;
    public CSteamID steamId = CSteamID.Nil;
    public int unetConnectionId = -1;
    public string ip;
    /// <summary>The platform id of the account that owns the game the player runs.</summary>
    public string ownerId;
    public byte[] authTicket;

    /// <summary>Sends the package to this client.</summary>
    public void SendPackage(NetPackage _package)
    {
        NetworkCommonUnity.Send(this.networkPlayer, NetPackageManager.ToBytes(_package));
    }
}
