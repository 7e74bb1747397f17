// Stand-in for Steamworks.SteamUser (the game platform's client library): the signed-in user's id and
// whether the client is online. Needs the initialised API.
namespace Steamworks
{
    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            SteamAPI.EnsureInitialized();
            return CSteamID.Nil;
        }

        public static bool BLoggedOn()
        {
            SteamAPI.EnsureInitialized();
            return false;
        }
    }
}
