// Stand-in for the anti-cheat service's client library (EasyAntiCheat.Client): the runtime that a game
// client loads, and the events it reports. The runtime is not active on this machine (the anti-cheat
// launcher did not start the game), so a client never initializes it; it checks nothing.
using System;

namespace EasyAntiCheat.Client
{
    public enum LoadResult
    {
        Success,
        Failed
    }

    public enum StateChangeType
    {
        Unknown,
        ViolationDetected,
        Error
    }

    public class LoadProgressEventArgs : EventArgs
    {
    }

    public class LoadCompletedEventArgs : EventArgs
    {
        public LoadResult Status;
        public string Message = string.Empty;
    }

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangeType Type;
        public string Message = string.Empty;
    }
}

namespace EasyAntiCheat.Client.Hydra
{
    using EasyAntiCheat.Client;

    public static class Runtime
    {
        public static bool Initialized { get; private set; }

        /// <summary>Only the anti-cheat launcher activates the runtime; it did not start this process.</summary>
        public static bool IsActive()
        {
            return false;
        }

        public static void Initialize(EventHandler<StateChangedEventArgs> _stateChanged, EventHandler<LoadCompletedEventArgs> _loadCompleted, EventHandler<LoadProgressEventArgs> _loadProgress)
        {
            Initialized = true;
            _loadCompleted(null, new LoadCompletedEventArgs { Status = LoadResult.Success });
        }

        public static void Release()
        {
            Initialized = false;
        }

        public static void ConnectionReset()
        {
        }

        /// <summary>A message from the server; the runtime checks nothing, so nothing answers it.</summary>
        public static void PushNetworkMessage(byte[] _data, int _length)
        {
        }

        public static void PollStatus()
        {
        }

        /// <summary>The runtime checks nothing, so it has nothing to send.</summary>
        public static bool PopNetworkMessage(out byte[] _data, out int _length)
        {
            _data = null;
            _length = 0;
            return false;
        }
    }
}
