/*
 * Tells a remote world to wake a sleeping entity. Only the target id is sent, and ProcessPackage
 * calls ConditionalTriggerSleeperWakeUp on that EntityAlive.
 */
using UnityEngine;

using System.IO;

public class NetPackageSleeperWakeup : NetPackage
{
    public NetPackageSleeperWakeup()
    {
    }

    public NetPackageSleeperWakeup(int targetId)
    {
        this.targetId = targetId;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.SleeperWakeupMsg;
    }

    public override void read(BinaryReader _reader)
    {
        targetId = _reader.ReadInt32();
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(targetId);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        // Ignored when there is no world or when the world is not remote.
        if (_world == null || !_world.IsRemote()) return;

        EntityAlive e = _world.GetEntity(targetId) as global::EntityAlive;
        // Ids that are missing, or that belong to entities which are not alive, are dropped
        // without effect.
        if (e == null)
            return;

        e.ConditionalTriggerSleeperWakeUp();
    }

    public override int GetLength()
    {
        return 8;
    }

    private int targetId;
}
