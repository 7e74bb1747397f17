using System.IO;

/// <summary>A client's player asks the server to run a console command (a developer's spawn, for one) for it.</summary>
public class NetPackageConsoleCmdServer : NetPackage
{
    private int entityId;

    private string cmd;

    public NetPackageConsoleCmdServer()
    {
    }

    public NetPackageConsoleCmdServer(int _entityId, string _cmd)
    {
        this.entityId = _entityId;
        this.cmd = _cmd;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.ConsoleCmdServer;
    }

    public override void read(BinaryReader _reader)
    {
        this.entityId = _reader.ReadInt32();
        this.cmd = _reader.ReadString();
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(this.entityId);
        _writer.Write(this.cmd);
    }

    /// <summary>The server runs the command as the sending client.</summary>
    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        SdtdConsole.Instance.ExecuteSync(this.cmd, this.Sender);
    }

    public override int GetLength()
    {
        return 4 + this.cmd.Length;
    }
}
