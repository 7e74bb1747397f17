// Stand-in for UnityEngine's legacy networking (engine): the result codes of starting or joining a game,
// the NetworkView component that routes RPCs to its object, the RPC marker, the sender info an RPC
// receives and the reasons of a disconnect.
using System;

namespace UnityEngine
{
    public enum NetworkConnectionError
    {
        NoError = 0,
        CreateSocketOrThreadFailure = -2,
        IncorrectParameters = -3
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
    }
}
