/*
 * Carries a message type, its text and a main name to the game manager: the type travels as one
 * byte and the two strings length-prefixed, read back in the same order.
 */
using System.IO;

/// <summary>A message of the game (chat and the like) that the server shows its players.</summary>
public class NetPackageGameMessage : NetPackage
{
    private EnumGameMessages type;
    private string msg;
    private string mainName;

    public NetPackageGameMessage()
    {
    }

    public NetPackageGameMessage(EnumGameMessages _type, string _msg, string _mainName)
    {
        this.type = _type;
        this.msg = _msg;
        // A null name becomes empty so that write and GetLength never meet null, while msg is kept
        // as given.
        this.mainName = _mainName ?? string.Empty;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.GameMessage;
    }

    public override void read(BinaryReader _reader)
    {
        // The type is cast through a byte, so only values 0 to 255 survive the trip.
        this.type = (EnumGameMessages)_reader.ReadByte();
        this.msg = _reader.ReadString();
        this.mainName = _reader.ReadString();
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write((byte)this.type);
        _writer.Write(this.msg);
        _writer.Write(this.mainName);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        GameManager.Instance.GameMessageClient(this.type, this.msg, this.mainName);
    }

    public override int GetLength()
    {
        return 4 + this.msg.Length + this.mainName.Length;
    }
}
