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
}
