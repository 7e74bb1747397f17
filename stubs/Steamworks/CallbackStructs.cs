// Stand-in for the event structs of Steamworks (the game platform's client library) that the game
// handles: a friend's invite to a server, and the overlay opening or closing.
namespace Steamworks
{
    public struct GameServerChangeRequested_t
    {
        public string m_rgchServer;
        public string m_rgchPassword;
    }

    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }
}
