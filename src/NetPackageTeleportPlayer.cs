/*
 * Moves the local player to a position sent over the network. ProcessPackage sets the position and
 * respawns the player with RespawnType.Teleport, optionally skipping a player in fly mode. When y
 * is zero or more, it then starts a coroutine that waits for the player to be spawned and sets the
 * height again.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class NetPackageTeleportPlayer : NetPackage
{
    public NetPackageTeleportPlayer()
    {
    }

    public NetPackageTeleportPlayer(Vector3 _newPos, bool _onlyIfNotFlying = false)
    {
        pos = _newPos;
        onlyIfNotFlying = _onlyIfNotFlying;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.TeleportPlayer;
    }

    public override void read(BinaryReader _reader)
    {
        pos = new Vector3(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
        onlyIfNotFlying = _reader.ReadBoolean();
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(pos.x);
        _writer.Write(pos.y);
        _writer.Write(pos.z);
        _writer.Write(onlyIfNotFlying);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (_world == null)
        {
            return;
        }
        EntityPlayerLocal player = _world.GetLocalPlayer();
        if (player != null)
        {
            // When onlyIfNotFlying is false, the player is always teleported; when it is true,
            // only a player with fly mode off is moved.
            if (!onlyIfNotFlying || !player.IsFlyMode.Value)
            {
                player.SetPosition(pos);
                player.Respawn(RespawnType.Teleport);

                // A negative target height skips the second placement.
                if (pos.y >= 0)
                {
                    ThreadManager.StartCoroutine(TeleportyStuckFix(player, pos.y));
                }
            }
        }
        else
        {
            Log.Out("Failed release teleport (0x"
                            + GetType().Name
                            + " hitEntity is null)"
            );
        }
    }

    /// <summary>
    /// Keeps the x and z the player has after spawning and restores only the sent height. For
    /// example, a sent y of 120 with a spawn position of (10, 85, 20) gives (10, 120, 20).
    /// </summary>
    IEnumerator TeleportyStuckFix(EntityPlayerLocal hitEntity, float teleportHeight)
    {
        while (!hitEntity.Spawned)
        {
            // Yields one frame at a time until Spawned becomes true.
            yield return null;
        }

        Vector3 pos = hitEntity.GetPosition();
        pos.y = teleportHeight;

        // A player attached to another entity is moved by moving that entity.
        if (null != hitEntity.AttachedToEntity)
        {
            hitEntity.AttachedToEntity.SetPosition(pos);
        }
        else
        {
            hitEntity.SetPosition(pos);
        }
        Log.Out("     ^-- setting pos again... {0}", pos.ToCultureInvariantString());
    }

    public override int GetLength()
    {
        // 13 bytes are three 4-byte floats for the position plus one byte for the bool.
        return 13;
    }

    protected Vector3 pos;
    protected bool onlyIfNotFlying;
}
