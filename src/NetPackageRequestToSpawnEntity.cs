/*
 * Wraps an EntityCreationData so that a spawn request can cross the network. On receipt, if a
 * world exists, the game manager's RequestToSpawnEntityServer handles it.
 */
using System.IO;

public class NetPackageRequestToSpawnEntity : NetPackage
{
    public NetPackageRequestToSpawnEntity()
    {
    }

    public NetPackageRequestToSpawnEntity(EntityCreationData _es)
    {
        data = _es;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.RequestToSpawnEntity;
    }

    public override void read(BinaryReader _reader)
    {
        // Each read creates a fresh instance, so data left over from an earlier read is replaced
        // rather than merged.
        data = new EntityCreationData();
        data.read(_reader, true);
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        // Both read and write pass true, so the two sides use the same serialized form.
        data.write(_writer, true);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (_world != null)
            _world.GetGameManager().RequestToSpawnEntityServer(data);
    }

    public override int GetLength()
    {
        return 32;
    }

    private EntityCreationData data;
}
