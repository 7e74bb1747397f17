// Stand-in for Steamworks.SteamAPI (the game platform's client library): starting, pumping and stopping
// the client API. Init needs a running platform client to talk to; none runs here, so it fails and
// every call that needs the API throws as the library does when it is not initialised.
using System;

namespace Steamworks
{
    public static class SteamAPI
    {
        private static bool initialized;

        /// <summary>No platform client answers here, so the API stays uninitialised.</summary>
        public static bool Init()
        {
            return initialized;
        }

        public static void RunCallbacks()
        {
            EnsureInitialized();
        }

        public static void Shutdown()
        {
            initialized = false;
        }

        internal static void EnsureInitialized()
        {
            if (!initialized)
            {
                throw new InvalidOperationException("The client API is not initialized.");
            }
        }
    }
}
