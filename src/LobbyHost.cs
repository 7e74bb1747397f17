/// <summary>
/// The platform lobby a client is in, which leads it to a game server.
/// </summary>
public class LobbyHost
{
    /// <summary>Registers the platform events it handles; it handles none.</summary>
    public void InitCallbacks(bool _dedicated)
    {
    }

    /// <summary>Enters the lobby with the given id, for the given game or (null) whatever game the lobby leads to.</summary>
    public void EnterLobby(GameServerInfo _gameServerInfo, ulong _lobbyId)
    {
        Log.Out("Entering lobby " + _lobbyId);
    }
}
