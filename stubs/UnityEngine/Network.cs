// Stand-in for UnityEngine's legacy networking (engine): a server listens on a port, clients connect to it,
// and NetworkView.RPC calls a method on the peer's objects. The peers live in this process: servers are
// found by their port in a hub, and a message reaches its receiver in order at the start of the receiver's
// next frame, as do the connect and disconnect messages (OnServerInitialized, OnPlayerConnected,
// OnConnectedToServer, OnFailedToConnect, OnPlayerDisconnected, OnDisconnectedFromServer), which go to
// every behaviour. Each AppDomain has its own engine; a domain that is handed another's hub
// (AppDomain.SetData(Network.HubKey, hub)) reaches the servers of that domain.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum NetworkConnectionError
    {
        NoError = 0,
        CreateSocketOrThreadFailure = -2,
        IncorrectParameters = -3,
        ConnectionFailed = 15,
        AlreadyConnectedToServer = 16,
        TooManyConnectedPlayers = 18,
        InvalidPassword = 23
    }

    public enum NetworkDisconnection
    {
        LostConnection = 20,
        Disconnected = 21
    }

    /// <summary>Marks a method that remote peers may call through the object's NetworkView.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPCAttribute : Attribute
    {
    }

    /// <summary>Who sent an RPC.</summary>
    public struct NetworkMessageInfo
    {
        public NetworkPlayer sender;
    }

    /// <summary>Lets the legacy network layer reach the RPC methods of its object's components.</summary>
    public sealed class NetworkView : Behaviour
    {
        /// <summary>Calls the method on the target peer's network views (arguments must be serializable).</summary>
        public void RPC(string _name, NetworkPlayer _target, params object[] _args)
        {
            Network.Post(_target, _name, _args);
        }
    }

    public static class Network
    {
        /// <summary>The AppDomain data key under which a domain finds the hub of its network.</summary>
        public const string HubKey = "UnityEngine.Network.Hub";

        private static int self = -1;
        private static bool server;
        private static NetworkConnectionError? pendingFailure;

        /// <summary>The password a client must give to join this server.</summary>
        public static string incomingPassword = string.Empty;

        public static bool isServer
        {
            get { return self >= 0 && server; }
        }

        public static bool isClient
        {
            get { return self >= 0 && !server; }
        }

        public static NetworkPlayer player
        {
            get { return new NetworkPlayer(self); }
        }

        /// <summary>A server's connected clients; a client's server.</summary>
        public static NetworkPlayer[] connections
        {
            get { return self < 0 ? new NetworkPlayer[0] : Hub.Peers(self).Select(p => new NetworkPlayer(p)).ToArray(); }
        }

        /// <summary>The hub of this domain's network: the one handed to the domain, else a new one.</summary>
        public static NetworkHub Hub
        {
            get
            {
                NetworkHub hub = AppDomain.CurrentDomain.GetData(HubKey) as NetworkHub;
                if (hub == null)
                {
                    hub = new NetworkHub();
                    AppDomain.CurrentDomain.SetData(HubKey, hub);
                }
                return hub;
            }
        }

        public static NetworkConnectionError InitializeServer(int _connections, int _listenPort, bool _useNat)
        {
            if (self >= 0)
            {
                return NetworkConnectionError.AlreadyConnectedToServer;
            }
            self = Hub.Listen(_listenPort, _connections, incomingPassword);
            server = true;
            return self < 0 ? NetworkConnectionError.CreateSocketOrThreadFailure : NetworkConnectionError.NoError;
        }

        /// <summary>Starts joining; OnConnectedToServer or OnFailedToConnect follows on a later frame.</summary>
        public static NetworkConnectionError Connect(string _ip, int _remotePort, string _password)
        {
            if (self >= 0)
            {
                return NetworkConnectionError.AlreadyConnectedToServer;
            }
            NetworkConnectionError error;
            self = Hub.Join(_remotePort, _password ?? string.Empty, out error);
            server = false;
            if (self < 0)
            {
                pendingFailure = error;
            }
            return NetworkConnectionError.NoError;
        }

        /// <summary>A server stops listening and drops its clients; a client leaves (OnDisconnectedFromServer follows).</summary>
        public static void Disconnect()
        {
            if (self >= 0)
            {
                Hub.Leave(self);
                if (server)
                {
                    self = -1;
                }
            }
        }

        /// <summary>A server drops one client.</summary>
        public static void CloseConnection(NetworkPlayer _target, bool _sendDisconnectionNotification)
        {
            if (isServer)
            {
                Hub.Leave(_target.Index);
            }
        }

        internal static void Post(NetworkPlayer _target, string _name, object[] _args)
        {
            if (self >= 0)
            {
                Hub.Post(self, _target.Index, _name, _args);
            }
        }

        /// <summary>Delivers what reached this peer since its last frame.</summary>
        internal static void Deliver()
        {
            if (pendingFailure != null)
            {
                NetworkConnectionError error = pendingFailure.Value;
                pendingFailure = null;
                EngineLoop.Broadcast("OnFailedToConnect", error);
            }
            if (self < 0)
            {
                return;
            }
            foreach (NetworkHub.Message message in Hub.Take(self))
            {
                if (message.Event)
                {
                    if (message.Name == "OnDisconnectedFromServer")
                    {
                        self = -1;
                    }
                    EngineLoop.Broadcast(message.Name, message.Args.Length == 0 ? null : message.Args[0]);
                    continue;
                }
                object[] args = message.Args.Concat(new object[] { new NetworkMessageInfo { sender = new NetworkPlayer(message.Sender) } }).ToArray();
                foreach (NetworkView view in Object.FindObjectsOfType<NetworkView>())
                {
                    foreach (MonoBehaviour b in view.GetComponents<MonoBehaviour>())
                    {
                        MethodInfo method = b.GetType().GetMethod(message.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        if (method != null)
                        {
                            method.Invoke(b, method.GetParameters().Length == args.Length ? args : message.Args);
                        }
                    }
                }
            }
        }
    }

    /// <summary>The process's peers, each with a mailbox, and the servers that listen, by port.</summary>
    public sealed class NetworkHub : MarshalByRefObject
    {
        [Serializable]
        public sealed class Message
        {
            public bool Event;
            public string Name;
            public int Sender;
            public object[] Args;
        }

        private sealed class Server
        {
            public int Peer;
            public int Port;
            public int MaxConnections;
            public string Password;
            public readonly List<int> Clients = new List<int>();
        }

        private readonly Dictionary<int, Server> servers = new Dictionary<int, Server>();
        private readonly Dictionary<int, Server> serverOfPeer = new Dictionary<int, Server>();
        private readonly Dictionary<int, Queue<Message>> mailboxes = new Dictionary<int, Queue<Message>>();
        private int nextPeer;

        /// <summary>The hub lives as long as the process.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>The server's peer id, or -1 when the port is taken.</summary>
        public int Listen(int _port, int _maxConnections, string _password)
        {
            lock (mailboxes)
            {
                if (servers.ContainsKey(_port))
                {
                    return -1;
                }
                Server server = new Server { Peer = nextPeer++, Port = _port, MaxConnections = _maxConnections, Password = _password ?? string.Empty };
                servers[_port] = server;
                serverOfPeer[server.Peer] = server;
                mailboxes[server.Peer] = new Queue<Message>();
                Enqueue(server.Peer, true, "OnServerInitialized", -1);
                return server.Peer;
            }
        }

        /// <summary>The new client's peer id, or -1 with the reason.</summary>
        public int Join(int _port, string _password, out NetworkConnectionError _error)
        {
            lock (mailboxes)
            {
                Server server;
                _error = NetworkConnectionError.NoError;
                if (!servers.TryGetValue(_port, out server))
                {
                    _error = NetworkConnectionError.ConnectionFailed;
                }
                else if (server.Password.Length > 0 && server.Password != _password)
                {
                    _error = NetworkConnectionError.InvalidPassword;
                }
                else if (server.Clients.Count >= server.MaxConnections)
                {
                    _error = NetworkConnectionError.TooManyConnectedPlayers;
                }
                if (_error != NetworkConnectionError.NoError)
                {
                    return -1;
                }
                int peer = nextPeer++;
                server.Clients.Add(peer);
                serverOfPeer[peer] = server;
                mailboxes[peer] = new Queue<Message>();
                Enqueue(server.Peer, true, "OnPlayerConnected", -1, new NetworkPlayer(peer));
                Enqueue(peer, true, "OnConnectedToServer", -1);
                return peer;
            }
        }

        public int[] Peers(int _self)
        {
            lock (mailboxes)
            {
                Server server;
                if (!serverOfPeer.TryGetValue(_self, out server))
                {
                    return new int[0];
                }
                return server.Peer == _self ? server.Clients.ToArray() : new[] { server.Peer };
            }
        }

        public void Post(int _from, int _to, string _name, object[] _args)
        {
            lock (mailboxes)
            {
                Server server;
                if (serverOfPeer.TryGetValue(_from, out server) && serverOfPeer.TryGetValue(_to, out Server other) && server == other)
                {
                    Enqueue(_to, false, _name, _from, _args);
                }
            }
        }

        public Message[] Take(int _peer)
        {
            lock (mailboxes)
            {
                Queue<Message> box;
                if (!mailboxes.TryGetValue(_peer, out box))
                {
                    return new Message[0];
                }
                Message[] messages = box.ToArray();
                box.Clear();
                if (messages.Any(m => m.Name == "OnDisconnectedFromServer"))
                {
                    mailboxes.Remove(_peer);
                }
                return messages;
            }
        }

        /// <summary>A client leaves (the server and the client are told); a server closes and its clients are told.</summary>
        public void Leave(int _peer)
        {
            lock (mailboxes)
            {
                Server server;
                if (!serverOfPeer.TryGetValue(_peer, out server))
                {
                    return;
                }
                if (server.Peer == _peer)
                {
                    servers.Remove(server.Port);
                    mailboxes.Remove(_peer);
                    serverOfPeer.Remove(_peer);
                    foreach (int client in server.Clients.ToArray())
                    {
                        Drop(server, client);
                    }
                    return;
                }
                Drop(server, _peer);
                Enqueue(server.Peer, true, "OnPlayerDisconnected", -1, new NetworkPlayer(_peer));
            }
        }

        private void Drop(Server _server, int _client)
        {
            _server.Clients.Remove(_client);
            serverOfPeer.Remove(_client);
            Enqueue(_client, true, "OnDisconnectedFromServer", -1, NetworkDisconnection.Disconnected);
        }

        private void Enqueue(int _to, bool _event, string _name, int _sender, params object[] _args)
        {
            Queue<Message> box;
            if (mailboxes.TryGetValue(_to, out box))
            {
                box.Enqueue(new Message { Event = _event, Name = _name, Sender = _sender, Args = _args });
            }
        }
    }
}
