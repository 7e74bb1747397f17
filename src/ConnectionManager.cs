/// <summary>
/// Keeps the connected clients of the game and finds them by their ids.
/// </summary>
public class ConnectionManager : SingletonMonoBehaviour<ConnectionManager>
{
    public readonly ClientInfoCollection Clients = new ClientInfoCollection();

    public ClientInfo GetClientInfoForPlayerId(string _playerId)
    {
        return this.Clients.ByPlayerId(_playerId);
    }

    /// <summary>
    /// Joins the game server the info names. Joining over the network comes with the networking
    /// issue; until then the attempt is only logged.
    /// </summary>
    public void Connect(GameServerInfo _gameServerInfo)
    {
        Log.Out("Connecting to server " + _gameServerInfo.GetValue(GameInfoString.IP) + ":" + _gameServerInfo.GetValue(GameInfoInt.Port));
    }
}
