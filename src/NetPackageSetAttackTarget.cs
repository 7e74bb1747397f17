/*
 * Replicates which entity another entity is targeting. The two ids are written as ints, and on
 * receipt the target id is stored in the entity's net_attackTargetId.
 */
using UnityEngine;

using System.IO;

public class NetPackageSetAttackTarget : NetPackage
{
    public NetPackageSetAttackTarget()
    {
    }
    public NetPackageSetAttackTarget(int entityId, int targetId)
    {
        this.entityId = entityId;
        this.targetId = targetId;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.SetAttackTarget;
    }

    public override void read(BinaryReader _reader)
    {
        // The read order matches write: entity id first, then target id, even though the fields
        // are declared in the opposite order.
        entityId = _reader.ReadInt32();
        targetId = _reader.ReadInt32();
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(entityId);
        _writer.Write(targetId);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (_world == null) return;

        // An unknown id and an entity that is not an EntityAlive both give null here, and the
        // package is then ignored.
        EntityAlive e = _world.GetEntity(entityId) as global::EntityAlive;
        if (e == null)
            return;

        e.net_attackTargetId = targetId;
    }

    public override int GetLength()
    {
        return 8;
    }

    private int targetId;

    private int entityId;
}
