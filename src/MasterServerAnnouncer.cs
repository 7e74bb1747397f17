/// <summary>
/// Announces this server to the server lists.
/// </summary>
public class MasterServerAnnouncer
{
    /// <summary>Registers the platform events it handles; none yet: they come with the networking issue.</summary>
    public void InitCallbacks(bool _dedicated)
    {
    }
}
