/// <summary>
/// The platform lobby a client is in, which leads it to a game server.
/// </summary>
public class LobbyHost
{
    private ulong currentLobbyId;

    /// <summary>Registers the platform events it handles; none yet: they come with the networking issue.</summary>
    public void InitCallbacks(bool _dedicated)
    {
    }

    /// <summary>Enters the lobby with the given id, for the given game or (null) whatever game the lobby leads to.</summary>
    public void EnterLobby(GameServerInfo _gameServerInfo, ulong _lobbyId)
    {
        this.currentLobbyId = _lobbyId;
        Log.Out("Entering lobby " + _lobbyId);
    }
}
