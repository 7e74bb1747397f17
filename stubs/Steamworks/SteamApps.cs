// Stand-in for Steamworks.SteamApps (the game platform's client library): what the signed-in user owns
// and the language the game runs in. Needs the initialised API.
namespace Steamworks
{
    public static class SteamApps
    {
        private static bool subscribed;

        public static bool BIsSubscribedApp(AppId_t _appID)
        {
            SteamAPI.EnsureInitialized();
            return subscribed;
        }

        public static string GetCurrentGameLanguage()
        {
            SteamAPI.EnsureInitialized();
            return string.Empty;
        }
    }
}
