using Steamworks;

/// <summary>
/// Authenticates the clients that join this server: the platform checks the ticket a client sent with
/// its login.
/// </summary>
public class AuthenticationServer
{
    /// <summary>Registers the platform events it handles: the ticket check answers at once, so none.</summary>
    public void InitCallbacks(bool _dedicated)
    {
    }

    /// <summary>True when the platform accepts the client's ticket for its id.</summary>
    public bool AuthenticateUser(ClientInfo _cInfo)
    {
        if (_cInfo.authTicket == null)
        {
            return false;
        }
        EBeginAuthSessionResult result = SteamGameServer.BeginAuthSession(_cInfo.authTicket, _cInfo.authTicket.Length, _cInfo.steamId);
        if (result != EBeginAuthSessionResult.k_EBeginAuthSessionResultOK)
        {
            Log.Out("Authentication of player '{0}' ({1}) refused: {2}", _cInfo.playerName, _cInfo.playerId, result);
            return false;
        }
        return true;
    }

    /// <summary>Ends the client's session with the platform when it leaves.</summary>
    public void EndSession(ClientInfo _cInfo)
    {
        SteamGameServer.EndAuthSession(_cInfo.steamId);
    }
}
