using System.IO;

/// <summary>
/// A message between the server and a client. It is written to bytes (its type's id first), sent, read
/// back by its id on the receiver (NetPackageManager) and processed there on the main thread.
/// </summary>
public abstract class NetPackage
{
    /// <summary>On the server, the client that sent the package; null on a client.</summary>
    public ClientInfo Sender;

    public abstract NetPackageType GetPackageId();

    /// <summary>Reads what write wrote after the id.</summary>
    public virtual void read(BinaryReader _reader)
    {
    }

    public virtual void write(BinaryWriter _writer)
    {
        _writer.Write((byte)this.GetPackageId());
    }

    public abstract void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback);

    /// <summary>About how many bytes the package takes.</summary>
    public abstract int GetLength();
}
