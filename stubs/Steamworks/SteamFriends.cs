// Stand-in for Steamworks.SteamFriends (the game platform's client library): names of the user and their
// friends, and the overlay's web page. Needs the initialised API.
namespace Steamworks
{
    public static class SteamFriends
    {
        private static string personaName = string.Empty;

        public static string GetPersonaName()
        {
            SteamAPI.EnsureInitialized();
            return personaName;
        }

        public static string GetFriendPersonaName(CSteamID _steamIDFriend)
        {
            SteamAPI.EnsureInitialized();
            return string.Empty;
        }

        public static void ActivateGameOverlayToWebPage(string _url)
        {
            SteamAPI.EnsureInitialized();
        }
    }
}
