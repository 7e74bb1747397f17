/// <summary>
/// Announces this server to the server lists.
/// </summary>
public class MasterServerAnnouncer
{
    /// <summary>Registers the platform events it handles; it handles none.</summary>
    public void InitCallbacks(bool _dedicated)
    {
    }
}
