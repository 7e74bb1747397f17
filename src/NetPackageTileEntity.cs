/*
 * Ships the serialized state of one tile entity and applies it on the receiving side. The
 * constructor writes the tile entity into a byte array in the given stream mode. The tile entity
 * is found either by its entity id or by clrIdx plus world position. On receipt, ProcessPackage
 * looks it up, sets its handle, reads the bytes and notifies listeners. The server also marks the
 * chunk as modified and sends a fresh ToClient copy onward.
 */
using System.IO;


public class NetPackageTileEntity : NetPackage
{
    private byte handle;
    private byte[] bytes;
    private bool isWorld;
    private Vector3i worldPos;
    private int id;
    private int clrIdx;
    public NetPackageTileEntity()
    {
    }
    /// <summary>
    /// When no handle is given, 255 is used.
    /// </summary>
    public NetPackageTileEntity(TileEntity _te, TileEntity.StreamModeWrite _eStreamMode) : this(_te, _eStreamMode, (byte)255)
    {
    }

    public NetPackageTileEntity(TileEntity _te, TileEntity.StreamModeWrite _eStreamMode, byte _handle)
    {
        handle = _handle;
        id = _te.entityId;
        worldPos = _te.ToWorldPos();
        // An entity id of -1 selects lookup by clrIdx and position; any other id selects lookup by
        // id.
        isWorld = id != -1;
        clrIdx = _te.GetClrIdx();
        MemoryStream memoryStream = new MemoryStream();
        _te.write(new BinaryWriter(memoryStream), _eStreamMode);
        bytes = memoryStream.ToArray();
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.TileEntity;
    }

    public override void read(BinaryReader _br)
    {
        handle = _br.ReadByte();
        isWorld = _br.ReadBoolean();
        if (isWorld)
        {
            id = _br.ReadInt32();
        }
        else
        {
            // clrIdx travels as a ushort, followed by the position. id is set back to -1 so that
            // it matches the rule the sender used.
            clrIdx = (int)_br.ReadUInt16();
            worldPos = NetworkUtils.ReadVector3i(_br);
            id = -1;
        }
        // The byte count is a ushort, so the serialized state must stay below 65536 bytes to come
        // through intact.
        int count = (int)_br.ReadUInt16();
        bytes = _br.ReadBytes(count);
    }

    public override void write(BinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(handle);
        _bw.Write(isWorld);
        if (isWorld)
        {
            _bw.Write(this.id);
        }
        else
        {
            _bw.Write((ushort)this.clrIdx);
            NetworkUtils.Write(_bw, this.worldPos);
        }
        _bw.Write((ushort)bytes.Length);
        _bw.Write(bytes);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (_world == null)
        {
            return;
        }

        TileEntity entity = !isWorld ? _world.GetTileEntity(this.clrIdx, this.worldPos) : _world.GetTileEntity(this.id);
        if (entity == null)
        {
            return;
        }
        entity.SetHandle(handle);
        // A non-remote world reads the data as coming from a client, and a remote world reads it
        // as coming from the server.
        entity.read(new BinaryReader(new MemoryStream(bytes)), (!_world.IsRemote()) ? TileEntity.StreamModeRead.FromClient : TileEntity.StreamModeRead.FromServer);
        entity.NotifyListeners();
        if (Steam.Network.IsServer)
        {
            entity.SetChunkModified();
            // The copy sent onward is built from the entity after the read, so it carries the
            // updated state and keeps the same handle.
            SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(new NetPackageTileEntity(entity, TileEntity.StreamModeWrite.ToClient, handle), true, -1, -1, -1, -1);
        }
    }

    public override int GetLength()
    {
        return 40;
    }
}
