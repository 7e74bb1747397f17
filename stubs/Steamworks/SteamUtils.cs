// Stand-in for Steamworks.SteamUtils and ENotificationPosition (the game platform's client library):
// where the overlay shows its notifications. Needs the initialised API.
namespace Steamworks
{
    public enum ENotificationPosition
    {
        k_EPositionTopLeft = 0,
        k_EPositionTopRight = 1,
        k_EPositionBottomLeft = 2,
        k_EPositionBottomRight = 3
    }

    public static class SteamUtils
    {
        public static void SetOverlayNotificationPosition(ENotificationPosition _eNotificationPosition)
        {
            SteamAPI.EnsureInitialized();
        }
    }
}
