// Stand-in for Steamworks.SteamUser (the game platform's client library): the signed-in user's id and
// whether the client is online. Needs the initialised API. No platform client runs here, so nobody is
// signed in.
namespace Steamworks
{
    public static class SteamUser
    {
        private static CSteamID steamID = CSteamID.Nil;

        private static bool loggedOn;

        public static CSteamID GetSteamID()
        {
            SteamAPI.EnsureInitialized();
            return steamID;
        }

        public static bool BLoggedOn()
        {
            SteamAPI.EnsureInitialized();
            return loggedOn;
        }
    }
}
