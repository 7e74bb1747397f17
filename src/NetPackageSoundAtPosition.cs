/*
 * Plays a named sound at a world position across the network, with the same package used in both
 * directions. On a non-remote world, ProcessPackage passes the position, clip, rolloff mode,
 * distance and entity id to PlaySoundAtPositionServer. On a remote world it plays the sound
 * through PlaySoundAtPositionClient, which takes no entity id.
 */
using UnityEngine;
using System.IO;

public class NetPackageSoundAtPosition : NetPackage
{
    public NetPackageSoundAtPosition()
    {
    }

    public NetPackageSoundAtPosition(Vector3 _pos, string _audioClipName, AudioRolloffMode _mode, int _distance, int _entityId)
    {
        this.pos = _pos;
        this.audioClipName = _audioClipName;
        this.mode = _mode;
        this.distance = _distance;
        this.entityId = _entityId;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.SoundAtPosition;
    }

    public override void read(BinaryReader _br)
    {
        this.pos = NetworkUtils.ReadVector3(_br);
        this.audioClipName = _br.ReadString();
        // The Unity AudioRolloffMode travels as a single byte.
        this.mode = (AudioRolloffMode)_br.ReadByte();
        this.distance = _br.ReadInt32();
        this.entityId = _br.ReadInt32();
    }

    public override void write(BinaryWriter _bw)
    {
        base.write(_bw);
        NetworkUtils.Write(_bw, this.pos);
        // BinaryWriter.Write(string) adds a length prefix, which ReadString consumes, and it
        // throws on null, so audioClipName must be set before writing.
        _bw.Write(this.audioClipName);
        _bw.Write((byte)this.mode);
        _bw.Write(this.distance);
        _bw.Write(this.entityId);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (_world == null)
        {
            return;
        }
        if (!_world.IsRemote())
        {
            _world.gameManager.PlaySoundAtPositionServer(this.pos, this.audioClipName, this.mode, this.distance, this.entityId);
            // Returns here so that the server does not also run the client call.
            return;
        }
        _world.gameManager.PlaySoundAtPositionClient(this.pos, this.audioClipName, this.mode, this.distance);
    }

    public override int GetLength()
    {
        return 40;
    }

    private Vector3 pos;

    private string audioClipName;

    private AudioRolloffMode mode;

    private int distance;

    private int entityId;
}
