/*
 * Sends an entity id and a SimpleRPCType code. On receipt, ProcessPackage hands both to the
 * callback's SimpleRPC, along with true and whether the world is remote.
 */
using System.IO;


public class NetPackageSimpleRPC : NetPackage
{
    public NetPackageSimpleRPC()
    {
    }
    
    public NetPackageSimpleRPC(int _entityId, SimpleRPCType _type)
    {
        this.entityId = _entityId;
        this.type = _type;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.SimpleRPC;
    }

    public override void read(BinaryReader _reader)
    {
        this.entityId = _reader.ReadInt32();
        // The type travels as one byte, so its values must fit in 0 to 255.
        this.type = (SimpleRPCType)_reader.ReadByte();
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(this.entityId);
        _writer.Write((byte)this.type);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        _netConnectionCallback.SimpleRPC(this.entityId, this.type, true, _world.IsRemote());
        
    }

    public override int GetLength()
    {
        return 10;
    }
    
    public int entityId;
    public SimpleRPCType type;
}
