using System.IO;

/// <summary>
/// The server's answer to a player it let in: the world to load and its time. The client starts that
/// world and asks to spawn its player in it.
/// </summary>
public class NetPackageWorldInfo : NetPackage
{
    private string worldName;
    private ulong worldTime;

    public NetPackageWorldInfo()
    {
    }

    public NetPackageWorldInfo(string _worldName, ulong _worldTime)
    {
        this.worldName = _worldName;
        this.worldTime = _worldTime;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.WorldInfo;
    }

    public override void read(BinaryReader _reader)
    {
        this.worldName = _reader.ReadString();
        this.worldTime = _reader.ReadUInt64();
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(this.worldName);
        _writer.Write(this.worldTime);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        GameManager.Instance.WorldInfo(this.worldName, this.worldTime);
    }

    public override int GetLength()
    {
        return 40;
    }
}
