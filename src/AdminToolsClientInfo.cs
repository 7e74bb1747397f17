/// <summary>
/// A player on one of the admin lists, by Steam id.
/// </summary>
public class AdminToolsClientInfo
{
    public string SteamID;

    public AdminToolsClientInfo(string _steamID)
    {
        this.SteamID = _steamID;
    }
}
