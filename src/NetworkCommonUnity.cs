using UnityEngine;

/// <summary>
/// The game's traffic over the engine's legacy network layer: each package's bytes travel as the RPC
/// RPC_RawData of the platform object's NetworkView.
/// </summary>
public static class NetworkCommonUnity
{
    /// <summary>Raw data a peer sent on a channel: a package for the connection manager.</summary>
    public static void RPC_Data(int _channel, byte[] _data, NetworkMessageInfo _sender)
    {
        ConnectionManager.Instance.ProcessData(_data, _sender.sender);
    }

    public static void Send(NetworkPlayer _target, byte[] _data)
    {
        Steam.Instance.GetComponent<NetworkView>().RPC("RPC_RawData", _target, 0, _data);
    }
}
