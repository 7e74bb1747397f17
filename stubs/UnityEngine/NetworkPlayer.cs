// Stand-in for the engine's legacy UnityEngine.NetworkPlayer: a connected peer, compared by its index.
namespace UnityEngine
{
    [System.Serializable]
    public struct NetworkPlayer
    {
        private readonly int index;

        public NetworkPlayer(int _index)
        {
            index = _index;
        }

        internal int Index
        {
            get { return index; }
        }

        /// <summary>The peers of the stand-in network all run on this machine.</summary>
        public string ipAddress
        {
            get { return "127.0.0.1"; }
        }

        public static bool operator ==(NetworkPlayer _a, NetworkPlayer _b)
        {
            return _a.index == _b.index;
        }

        public static bool operator !=(NetworkPlayer _a, NetworkPlayer _b)
        {
            return _a.index != _b.index;
        }

        public override bool Equals(object _other)
        {
            return _other is NetworkPlayer p && p.index == index;
        }

        public override int GetHashCode()
        {
            return index;
        }

        public override string ToString()
        {
            return index.ToString();
        }
    }
}
