/// <summary>
/// Checks the game server's authentication of this client.
/// </summary>
public class AuthenticationClient
{
    /// <summary>Registers the platform events it handles; none yet: they come with the networking issue.</summary>
    public void InitCallbacks(bool _dedicated)
    {
    }
}
