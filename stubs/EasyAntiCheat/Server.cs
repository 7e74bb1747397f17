// Stand-in for the anti-cheat service's server library (EasyAntiCheat.Server): its log, the client
// states it reports, and the server object that a game server registers its clients with. It checks
// nothing: a registered client is reported authenticated when the server next handles its client updates.
using System;
using System.Collections.Generic;

namespace EasyAntiCheat.Server
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }

    public enum ClientStatus
    {
        Authenticated,
        ClientViolation,
        ClientBanned
    }

    [Flags]
    public enum PlayerRegisterFlags
    {
        None = 0
    }

    public static class Log
    {
        private static Action<LogLevel, string> output;

        public static LogLevel Level = LogLevel.Info;

        public static string TimestampFormat;

        public static void SetOut(Action<LogLevel, string> _output)
        {
            output = _output;
        }

        internal static void Write(LogLevel _level, string _message)
        {
            if (_level >= Level && output != null)
            {
                output(_level, _message);
            }
        }
    }
}

namespace EasyAntiCheat.Server.Hydra
{
    using EasyAntiCheat.Server;

    public class ClientStatusUpdate<T>
    {
        private readonly DateTime? banEnd;

        public ClientStatusUpdate(T _client, ClientStatus _status, bool _requiresKick, string _message, DateTime? _banEnd)
        {
            ClientObject = _client;
            Status = _status;
            RequiresKick = _requiresKick;
            Message = _message;
            banEnd = _banEnd;
        }

        public T ClientObject { get; private set; }

        public ClientStatus Status { get; private set; }

        public bool RequiresKick { get; private set; }

        public string Message { get; private set; }

        public bool IsBanned(out DateTime? _banEnd)
        {
            _banEnd = banEnd;
            return Status == ClientStatus.ClientBanned;
        }
    }

    public delegate void ClientStatusHandler<T>(ClientStatusUpdate<T> _update);

    public class EasyAntiCheatServer<T> : IDisposable where T : class
    {
        private readonly ClientStatusHandler<T> handler;
        private readonly List<T> clients = new List<T>();
        private readonly Queue<ClientStatusUpdate<T>> updates = new Queue<ClientStatusUpdate<T>>();

        public EasyAntiCheatServer(ClientStatusHandler<T> _handler, string _name)
        {
            handler = _handler;
            Log.Write(LogLevel.Info, "Started " + _name);
        }

        public void RegisterClient(T _client, string _guid, string _ip, string _ownerGuid, string _name, PlayerRegisterFlags _flags)
        {
            clients.Add(_client);
            updates.Enqueue(new ClientStatusUpdate<T>(_client, ClientStatus.Authenticated, false, "Authenticated", null));
        }

        public void UnregisterClient(T _client)
        {
            if (!clients.Remove(_client))
            {
                throw new KeyNotFoundException("Client not registered");
            }
        }

        /// <summary>A message from a client; nothing is checked, so nothing answers it.</summary>
        public void PushNetworkMessage(T _client, byte[] _data, int _length)
        {
        }

        /// <summary>Reports the state changes of the registered clients to the handler.</summary>
        public void HandleClientUpdates()
        {
            while (updates.Count > 0)
            {
                ClientStatusUpdate<T> update = updates.Dequeue();
                if (clients.Contains(update.ClientObject))
                {
                    handler(update);
                }
            }
        }

        public bool PopNetworkMessage(T _client, out byte[] _data, out int _length)
        {
            _data = null;
            _length = 0;
            return false;
        }

        public bool PopNetworkMessage(out T _client, out byte[] _data, out int _length)
        {
            _client = null;
            return PopNetworkMessage(_client, out _data, out _length);
        }

        public void Dispose()
        {
            clients.Clear();
            updates.Clear();
        }
    }
}
