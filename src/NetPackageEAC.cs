using System.IO;

/// <summary>A message of the anti-cheat runtime between a client and the server.</summary>
public class NetPackageEAC : NetPackage
{
    private byte[] data;

    public NetPackageEAC()
    {
    }

    public NetPackageEAC(int _length, byte[] _data)
    {
        this.data = new byte[_length];
        System.Array.Copy(_data, this.data, _length);
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.EAC;
    }

    public override void read(BinaryReader _reader)
    {
        this.data = _reader.ReadBytes(_reader.ReadInt32());
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(this.data.Length);
        _writer.Write(this.data);
    }

    /// <summary>The server hands it to the client's anti-cheat session, a client to its runtime.</summary>
    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (Steam.Network.IsServer)
        {
            EACServer.Instance.PushMessage(this.Sender, this.data);
        }
        else
        {
            EACClient.Instance.PushMessage(this.data);
        }
    }

    public override int GetLength()
    {
        return 4 + this.data.Length;
    }
}
