using System.IO;

/// <summary>
/// An entity that no player plays (a zombie, an animal, the supply plane or crate) spawned on the
/// server: its clients take it into their copies of the world under the server's id.
/// </summary>
public class NetPackageEntitySpawn : NetPackage
{
    private EntityCreationData data;

    public NetPackageEntitySpawn()
    {
    }

    public NetPackageEntitySpawn(Entity _entity)
    {
        this.data = new EntityCreationData { entityClass = _entity.entityClass, id = _entity.entityId, pos = _entity.position, rot = _entity.rotation };
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.EntitySpawn;
    }

    public override void read(BinaryReader _reader)
    {
        this.data = new EntityCreationData();
        this.data.read(_reader, true);
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        this.data.write(_writer, true);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (_world != null && _world.IsRemote() && _world.GetEntity(this.data.id) == null)
        {
            Entity entity = EntityFactory.CreateEntity(this.data);
            entity.isEntityRemote = true;
            _world.SpawnEntityInWorld(entity);
        }
    }

    public override int GetLength()
    {
        return 32;
    }
}
