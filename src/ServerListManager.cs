/// <summary>
/// Finds the game servers a client can join.
/// </summary>
public class ServerListManager
{
    /// <summary>Registers the platform events it handles; it handles none.</summary>
    public void InitCallbacks(bool _dedicated)
    {
    }
}
