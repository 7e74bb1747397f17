/*
 * Creates an empty tile entity of a given type at a world position on the receiving side. The type
 * travels as a byte and the position as a Vector3i, and ProcessPackage adds the new instance to
 * the chunk that holds that position.
 */
using System.IO;

public class NetPackageTileEntityCreate : NetPackage
{
    public NetPackageTileEntityCreate()
    {
    }

    public NetPackageTileEntityCreate(TileEntityType _type, Vector3i _worldPos)
    {
        this.type = _type;
        this.pos = _worldPos;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.TileEntityCreate;
    }

    public override void read(BinaryReader _br)
    {
        // The type must fit in one byte to come through intact.
        this.type = (TileEntityType)_br.ReadByte();
        this.pos = NetworkUtils.ReadVector3i(_br);
    }

    public override void write(BinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write((byte)this.type);
        NetworkUtils.Write(_bw, this.pos);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (_world == null)
        {
            return;
        }
        // Nothing is created if the chunk at that position is not available.
        Chunk chunk = (Chunk)_world.GetChunkFromWorldPos(this.pos);
        if (chunk == null)
        {
            return;
        }
        TileEntity tileEntity = TileEntity.Instantiate(this.type, chunk);
        // The result of World.toBlock for the world position is stored as the tile entity's
        // localChunkPos before it is added to the chunk.
        tileEntity.localChunkPos = World.toBlock(this.pos);
        chunk.AddTileEntity(tileEntity);
    }

    public override int GetLength()
    {
        return 13;
    }

    private TileEntityType type;

    private Vector3i pos;
}
