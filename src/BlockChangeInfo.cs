using System.IO;

/// <summary>A block to set at a position of a chunk cluster, as it travels in the SetBlock package.</summary>
public class BlockChangeInfo
{
    public int clrIdx;
    public Vector3i pos;
    public BlockValue blockValue;

    public BlockChangeInfo()
    {
    }

    public BlockChangeInfo(int _clrIdx, Vector3i _pos, BlockValue _blockValue)
    {
        this.clrIdx = _clrIdx;
        this.pos = _pos;
        this.blockValue = _blockValue;
    }

    public void Read(BinaryReader _br)
    {
        this.clrIdx = _br.ReadByte();
        this.pos = NetworkUtils.ReadVector3i(_br);
        this.blockValue = new BlockValue(_br.ReadUInt32());
        this.blockValue.damage = _br.ReadUInt16();
    }

    public void Write(BinaryWriter _bw)
    {
        _bw.Write((byte)this.clrIdx);
        NetworkUtils.Write(_bw, this.pos);
        _bw.Write(this.blockValue.rawData);
        _bw.Write((ushort)this.blockValue.damage);
    }
}
