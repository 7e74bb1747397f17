using System.IO;

/// <summary>
/// One item or block as it sits in a stack: its type (a block id below Block.ItemsStartHere, an
/// item id from there on). Type 0 is no item.
/// </summary>
public class ItemValue
{
    public static readonly ItemValue None = new ItemValue(0);

    public int type;

    public ItemValue()
    {
    }

    public ItemValue(int _type, bool _bCreateDefaultParts = false)
    {
        this.type = _type;
    }

    public bool IsEmpty()
    {
        return this.type == 0;
    }

    public ItemValue Clone()
    {
        return new ItemValue(this.type);
    }

    public void Read(BinaryReader _br)
    {
        this.type = _br.ReadInt32();
    }

    public void Write(BinaryWriter _bw)
    {
        _bw.Write(this.type);
    }
}
