// Stand-in for Steamworks.SteamGameServer and EBeginAuthSessionResult (the game platform's server
// library): a game server checks the auth ticket that a joining player sends. No platform service answers
// here, so every ticket is refused.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public enum EBeginAuthSessionResult
    {
        k_EBeginAuthSessionResultOK = 0,
        k_EBeginAuthSessionResultInvalidTicket = 1,
        k_EBeginAuthSessionResultDuplicateRequest = 2
    }

    public static class SteamGameServer
    {
        private static bool acceptsTickets;
        private static readonly HashSet<ulong> sessions = new HashSet<ulong>();

        /// <summary>Refused unless the service accepts tickets; an accepted ticket must name the user.</summary>
        public static EBeginAuthSessionResult BeginAuthSession(byte[] _pAuthTicket, int _cbAuthTicket, CSteamID _steamID)
        {
            if (!acceptsTickets || _pAuthTicket == null || _cbAuthTicket < 8 || BitConverter.ToUInt64(_pAuthTicket, 0) != _steamID.m_SteamID)
            {
                return EBeginAuthSessionResult.k_EBeginAuthSessionResultInvalidTicket;
            }
            return sessions.Add(_steamID.m_SteamID) ? EBeginAuthSessionResult.k_EBeginAuthSessionResultOK : EBeginAuthSessionResult.k_EBeginAuthSessionResultDuplicateRequest;
        }

        public static void EndAuthSession(CSteamID _steamID)
        {
            sessions.Remove(_steamID.m_SteamID);
        }
    }
}
