// Stand-in for Steamworks.SteamUser and HAuthTicket (the game platform's client library): the signed-in
// user's id, whether the client is online, and the auth tickets that prove the user to a game server.
// Needs the initialised API; no platform client runs here, so nobody is signed in.
using System;

namespace Steamworks
{
    public struct HAuthTicket
    {
        public uint m_HAuthTicket;
    }

    public static class SteamUser
    {
        private static CSteamID steamId = CSteamID.Nil;
        private static bool loggedOn;
        private static uint lastTicket;

        public static CSteamID GetSteamID()
        {
            SteamAPI.EnsureInitialized();
            return steamId;
        }

        public static bool BLoggedOn()
        {
            SteamAPI.EnsureInitialized();
            return loggedOn;
        }

        /// <summary>A ticket naming the user: the user's id, then a random part.</summary>
        public static HAuthTicket GetAuthSessionTicket(byte[] _pTicket, int _cbMaxTicket, out uint _pcbTicket)
        {
            SteamAPI.EnsureInitialized();
            byte[] ticket = new byte[16];
            new Random().NextBytes(ticket);
            BitConverter.GetBytes(steamId.m_SteamID).CopyTo(ticket, 0);
            _pcbTicket = (uint)Math.Min(ticket.Length, _cbMaxTicket);
            Array.Copy(ticket, _pTicket, _pcbTicket);
            return new HAuthTicket { m_HAuthTicket = ++lastTicket };
        }
    }
}
