using System;
using System.IO;

/// <summary>
/// The state that a block of a chunk keeps beyond its block value (a container's items, a campfire's
/// fire). It is written to the region files, to the server and to the clients.
/// </summary>
public abstract class TileEntity
{
    public enum StreamModeRead
    {
        Persistency,
        FromClient,
        FromServer
    }

    public enum StreamModeWrite
    {
        Persistency,
        ToServer,
        ToClient
    }

    /// <summary>The id of the entity it belongs to; -1 for a tile entity of a block.</summary>
    public int entityId = -1;

    /// <summary>Its block's position in the chunk.</summary>
    public Vector3i localChunkPos;

    protected Chunk chunk;

    private bool userAccessing;

    /// <summary>The handle of the window that last changed it.</summary>
    private byte handle = 255;

    /// <summary>Told each time its state changes.</summary>
    public event Action<TileEntity> Changed;

    protected TileEntity(Chunk _chunk)
    {
        this.chunk = _chunk;
    }

    /// <summary>A new tile entity of the type for a block of the chunk.</summary>
    public static TileEntity Instantiate(TileEntityType _type, Chunk _chunk)
    {
        return (TileEntity)Activator.CreateInstance(Type.GetType("TileEntity" + _type, true), _chunk);
    }

    public abstract TileEntityType GetTileEntityType();

    public Vector3i ToWorldPos()
    {
        return new Vector3i(this.chunk.GetBlockWorldPosX(this.localChunkPos.x), this.localChunkPos.y, this.chunk.GetBlockWorldPosZ(this.localChunkPos.z));
    }

    public int GetClrIdx()
    {
        return 0;
    }

    public void SetHandle(byte _handle)
    {
        this.handle = _handle;
    }

    public void NotifyListeners()
    {
        if (this.Changed != null)
        {
            this.Changed(this);
        }
    }

    public void SetChunkModified()
    {
        this.chunk.isModified = true;
    }

    /// <summary>Whether a player has it open now.</summary>
    public bool IsUserAccessing()
    {
        return this.userAccessing;
    }

    public void SetUserAccessing(bool _bUserAccessing)
    {
        this.userAccessing = _bUserAccessing;
    }

    /// <summary>Its state changed: its chunk is to be saved and its listeners are told.</summary>
    public void SetModified()
    {
        this.SetChunkModified();
        this.NotifyListeners();
    }

    public virtual void UpdateTick(World _world)
    {
    }

    public virtual void read(BinaryReader _br, StreamModeRead _eStreamMode)
    {
        this.localChunkPos = NetworkUtils.ReadVector3i(_br);
        this.entityId = _br.ReadInt32();
    }

    public virtual void write(BinaryWriter _bw, StreamModeWrite _eStreamMode)
    {
        NetworkUtils.Write(_bw, this.localChunkPos);
        _bw.Write(this.entityId);
    }
}
