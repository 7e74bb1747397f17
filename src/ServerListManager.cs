/// <summary>
/// Finds the game servers a client can join.
/// </summary>
public class ServerListManager
{
    /// <summary>Registers the platform events it handles; none yet: they come with the networking issue.</summary>
    public void InitCallbacks(bool _dedicated)
    {
    }
}
