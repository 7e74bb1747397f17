using Steamworks;

/// <summary>
/// Proves this client to the game server: when it connected it logs in with the player's name and
/// platform id (from then on the player's id in this game) and the platform's ticket for them, then
/// asks to enter the game.
/// </summary>
public class AuthenticationClient
{
    /// <summary>Registers the platform events it handles: the ticket is made at once, so none.</summary>
    public void InitCallbacks(bool _dedicated)
    {
    }

    public void OnConnectedToServer()
    {
        byte[] ticket = new byte[1024];
        uint length;
        SteamUser.GetAuthSessionTicket(ticket, ticket.Length, out length);
        System.Array.Resize(ref ticket, (int)length);
        GamePrefs.Set(EnumGamePrefs.PlayerId, GamePrefs.GetString(EnumGamePrefs.PlayerLoginNameID));
        ConnectionManager manager = ConnectionManager.Instance;
        manager.SendToServer(new NetPackagePlayerLogin(GamePrefs.GetString(EnumGamePrefs.PlayerName), GamePrefs.GetString(EnumGamePrefs.PlayerLoginNameID), Constants.cCompatibilityVersion, ticket), false);
        manager.SendToServer(new NetPackageRequestToEnterGame(), false);
    }
}
