/// <summary>
/// A block cell's value, packed in one uint as it is stored in chunks: bits 0-14 the block type,
/// bits 15-19 the rotation, bits 20-23 the meta value, bit 24 whether it has a decal, bits 25-27
/// the decal's face and bits 28-31 its texture (0 to 15).
/// </summary>
public struct BlockValue
{
    private const uint TypeMask = 0x7FFF;
    private const int RotationShift = 15;
    private const uint RotationMask = 0x1F;
    private const int MetaShift = 20;
    private const uint MetaMask = 0xF;
    private const uint DecalBit = 1u << 24;
    private const int DecalFaceShift = 25;
    private const int DecalTexShift = 28;

    public static readonly BlockValue Air = new BlockValue(0u);

    public uint rawData;

    /// <summary>The damage points the block has taken; the chunk keeps them beside the packed value.</summary>
    public int damage;

    /// <summary>A child cell of a block of several cells, and the step from it to its parent cell. No block of this game takes several cells, so the chunks hold no child cells.</summary>
    public bool ischild;

    public Vector3i parent;

    public BlockValue(uint _rawData)
    {
        this.rawData = _rawData;
    }

    public int type
    {
        get { return (int)(this.rawData & TypeMask); }
        set { this.rawData = (this.rawData & ~TypeMask) | ((uint)value & TypeMask); }
    }

    public byte rotation
    {
        get { return (byte)((this.rawData >> RotationShift) & RotationMask); }
        set { this.rawData = (this.rawData & ~(RotationMask << RotationShift)) | (((uint)value & RotationMask) << RotationShift); }
    }

    public byte meta
    {
        get { return (byte)((this.rawData >> MetaShift) & MetaMask); }
        set { this.rawData = (this.rawData & ~(MetaMask << MetaShift)) | (((uint)value & MetaMask) << MetaShift); }
    }

    public bool hasdecal
    {
        get { return (this.rawData & DecalBit) != 0; }
        set { this.rawData = value ? this.rawData | DecalBit : this.rawData & ~DecalBit; }
    }

    public BlockFace decalface
    {
        get { return (BlockFace)((this.rawData >> DecalFaceShift) & 7); }
        set { this.rawData = (this.rawData & ~(7u << DecalFaceShift)) | (((uint)value & 7) << DecalFaceShift); }
    }

    public byte decaltex
    {
        get { return (byte)(this.rawData >> DecalTexShift); }
        set { this.rawData = (this.rawData & ~(0xFu << DecalTexShift)) | (((uint)value & 0xF) << DecalTexShift); }
    }

    public bool isair
    {
        get { return this.type == 0; }
    }

    public Block Block
    {
        get { return Block.list[this.type]; }
    }

    public bool Equals(BlockValue _other)
    {
        return this.rawData == _other.rawData;
    }

    public override string ToString()
    {
        return "type=" + this.type + " rotation=" + this.rotation + " meta=" + this.meta;
    }
}
