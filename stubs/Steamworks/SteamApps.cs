// Stand-in for Steamworks.SteamApps (the game platform's client library): what the signed-in user owns
// and the language the game runs in. Needs the initialised API. No platform client runs here, so the
// user owns nothing.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamApps
    {
        private static readonly HashSet<uint> subscribedApps = new HashSet<uint>();

        public static bool BIsSubscribedApp(AppId_t _appID)
        {
            SteamAPI.EnsureInitialized();
            return subscribedApps.Contains(_appID.m_AppId);
        }

        public static string GetCurrentGameLanguage()
        {
            SteamAPI.EnsureInitialized();
            return string.Empty;
        }
    }
}
