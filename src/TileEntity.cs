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

    /// <summary>The save version write gives its data; read keeps the version of what it reads.</summary>
    private const ushort kVersion = 3;

    protected int readVersion = kVersion;

    /// <summary>A kind's own use: what changed with its last change (the campfire's Changed* flags).</summary>
    public int dataObject;

    /// <summary>Set on a client while a change it sent to the server is not answered yet.</summary>
    public bool bWaitingForServerResponse;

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

    /// <summary>Its state changed (see setModified).</summary>
    public void SetModified()
    {
        this.setModified();
    }

    /// <summary>Runs each world tick while its chunk is loaded.</summary>
    public virtual void UpdateTick(World _world)
    {
    }

    /// <summary>Whether it is working now (a lit campfire); by default it always is.</summary>
    public virtual bool IsActive(World _world)
    {
        return true;
    }

    /// <summary>
    /// Its state changed: its chunk is to be saved, its listeners are told, and the change is sent to
    /// the other side (a client's to its server, the server's to its clients).
    /// </summary>
    protected virtual void setModified()
    {
        this.SetChunkModified();
        this.NotifyListeners();
        World world = GameManager.Instance == null ? null : GameManager.Instance.World;
        if (world == null)
        {
            return;
        }
        if (world.IsRemote())
        {
            ConnectionManager.Instance.SendToServer(new NetPackageTileEntity(this, StreamModeWrite.ToServer, this.handle), false);
        }
        else
        {
            ConnectionManager.Instance.SendPackage(new NetPackageTileEntity(this, StreamModeWrite.ToClient, this.handle), true);
        }
    }

    /// <summary>Its block was destroyed; by default nothing more happens.</summary>
    public virtual void OnDestroy()
    {
    }

    /// <summary>Tells the world's AI director of the noise it makes at its block.</summary>
    protected void emitHeatMapEvent(World _world, EnumAIDirectorChunkEvent _eventType)
    {
        _world.aiDirector.NotifyActivity(_eventType, this.ToWorldPos());
    }

    public virtual void read(BinaryReader _br, StreamModeRead _eStreamMode)
    {
        this.readVersion = _br.ReadUInt16();
        this.localChunkPos = NetworkUtils.ReadVector3i(_br);
        this.entityId = _br.ReadInt32();
    }

    public virtual void write(BinaryWriter _bw, StreamModeWrite _eStreamMode)
    {
        _bw.Write(kVersion);
        NetworkUtils.Write(_bw, this.localChunkPos);
        _bw.Write(this.entityId);
    }
}
