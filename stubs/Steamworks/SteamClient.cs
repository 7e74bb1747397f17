// Stand-in for Steamworks.SteamClient and SteamAPIWarningMessageHook_t (the game platform's client
// library): the hook that receives the client API's warnings. Needs the initialised API.
using System.Text;

namespace Steamworks
{
    public delegate void SteamAPIWarningMessageHook_t(int _nSeverity, StringBuilder _pchDebugText);

    public static class SteamClient
    {
        public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t _function)
        {
            SteamAPI.EnsureInitialized();
        }
    }
}
