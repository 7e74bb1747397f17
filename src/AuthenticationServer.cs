/// <summary>
/// Authenticates the clients that join this server.
/// </summary>
public class AuthenticationServer
{
    /// <summary>Registers the platform events it handles; none yet: they come with the networking issue.</summary>
    public void InitCallbacks(bool _dedicated)
    {
    }
}
