using System.IO;
using UnityEngine;

/// <summary>A place to spawn at, facing a heading (degrees of yaw); Undef is none.</summary>
public struct SpawnPosition
{
    public static readonly SpawnPosition Undef = new SpawnPosition(new Vector3(0f, -1f, 0f), 0f);

    public Vector3 position;

    public float heading;

    public SpawnPosition(Vector3 _position, float _heading)
    {
        this.position = _position;
        this.heading = _heading;
    }

    /// <summary>The middle of the block's floor.</summary>
    public SpawnPosition(Vector3i _blockPos, float _heading)
    {
        this.position = new Vector3(_blockPos.x + 0.5f, _blockPos.y, _blockPos.z + 0.5f);
        this.heading = _heading;
    }

    public Vector3i ToBlockPos()
    {
        return new Vector3i(this.position);
    }

    /// <summary>Position and heading; a version below 2 has no heading.</summary>
    public void Read(WorldState _worldState, uint _version)
    {
        this.position = new Vector3(_worldState.Read(0f), _worldState.Read(0f), _worldState.Read(0f));
        this.heading = _version > 1 ? _worldState.Read(0f) : 0f;
    }

    public void Read(BinaryReader _br, uint _version)
    {
        this.position = new Vector3(_br.ReadSingle(), _br.ReadSingle(), _br.ReadSingle());
        this.heading = _version > 1 ? _br.ReadSingle() : 0f;
    }

    public void Write(BinaryWriter _bw)
    {
        _bw.Write(this.position.x);
        _bw.Write(this.position.y);
        _bw.Write(this.position.z);
        _bw.Write(this.heading);
    }
}
