using UnityEngine;

/// <summary>
/// The game's traffic over the engine's legacy network layer.
/// </summary>
public static class NetworkCommonUnity
{
    /// <summary>
    /// Raw data a peer sent on a channel. The connections that read it come with the networking
    /// issue; until then it is dropped.
    /// </summary>
    public static void RPC_Data(int _channel, byte[] _data, NetworkMessageInfo _sender)
    {
        Log.Warning("Dropped {0} bytes on channel {1} from {2}: no connection reads them", _data.Length, _channel, _sender.sender);
    }
}
