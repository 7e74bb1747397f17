/*
 * Carries one entity id from the server to clients: write puts the id after the base header, read
 * takes it back as a 32-bit integer, and ProcessPackage removes that entity from a client's copy
 * of the world, marked as unloaded.
 */
using System.IO;

/// <summary>An entity that NetPackageEntitySpawn brought left the server's world: it leaves the client's copy too.</summary>
public class NetPackageEntityRemove : NetPackage
{
    private int entityId;

    public NetPackageEntityRemove()
    {
    }

    public NetPackageEntityRemove(int _entityId)
    {
        this.entityId = _entityId;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.EntityRemove;
    }

    public override void read(BinaryReader _reader)
    {
        this.entityId = _reader.ReadInt32();
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(this.entityId);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        // Only a remote world acts, so a null world or the server's own world leaves the entity in
        // place.
        if (_world != null && _world.IsRemote())
        {
            _world.RemoveEntity(this.entityId, EnumRemoveEntityReason.Unloaded);
        }
    }

    public override int GetLength()
    {
        return 4;
    }
}
