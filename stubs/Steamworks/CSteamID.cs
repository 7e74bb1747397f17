// Stand-in for Steamworks.CSteamID (Steam client library): a 64-bit Steam account id.
namespace Steamworks
{
    public struct CSteamID
    {
        public static readonly CSteamID Nil = new CSteamID(0);

        public ulong m_SteamID;

        public CSteamID(ulong _id)
        {
            m_SteamID = _id;
        }

        public static bool operator ==(CSteamID _a, CSteamID _b)
        {
            return _a.m_SteamID == _b.m_SteamID;
        }

        public static bool operator !=(CSteamID _a, CSteamID _b)
        {
            return _a.m_SteamID != _b.m_SteamID;
        }

        public override bool Equals(object _other)
        {
            return _other is CSteamID id && id.m_SteamID == m_SteamID;
        }

        public override int GetHashCode()
        {
            return m_SteamID.GetHashCode();
        }

        public override string ToString()
        {
            return m_SteamID.ToString();
        }
    }
}
