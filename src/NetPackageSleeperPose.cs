/*
 * Tells a remote world to put a sleeping entity into a given pose. The target id and the pose byte
 * are sent, and ProcessPackage calls TriggerSleeperPose on the matching EntityAlive.
 */
using UnityEngine;

using System.IO;

public class NetPackageSleeperPose : NetPackage
{
    public NetPackageSleeperPose()
    {
    }

    public NetPackageSleeperPose(int targetId, byte pose)
    {
        this.targetId = targetId;
        this.pose = pose;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.SleeperPoseMsg;
    }

    public override void read(BinaryReader _reader)
    {
        targetId = _reader.ReadInt32();
        pose = _reader.ReadByte();
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(targetId);
        _writer.Write(pose);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        // Both a missing world and a non-remote world ignore the package.
        if (_world == null || !_world.IsRemote()) return;

        EntityAlive e = _world.GetEntity(targetId) as global::EntityAlive;
        // Ids that are unknown, or that belong to entities which are not alive, are skipped.
        if (e == null)
            return;

        e.TriggerSleeperPose( pose );

    }

    public override int GetLength()
    {
        return 8;
    }

    private int targetId;

    private byte pose;
}
