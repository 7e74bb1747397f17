using System.IO;

/// <summary>
/// One item or block as it sits in a stack: its type (a block id below Block.ItemsStartHere, an
/// item id from there on). Type 0 is no item.
/// </summary>
public class ItemValue
{
    public static readonly ItemValue None = new ItemValue(0);

    public int type;

    /// <summary>How much of the item is used up (a battery's charge spent), of MaxUseTimes.</summary>
    public int UseTimes;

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
        return new ItemValue(this.type) { UseTimes = this.UseTimes };
    }

    /// <summary>How much use the item takes before it is used up: its item's DegradationMax property, 0 without it.</summary>
    public int MaxUseTimes
    {
        get
        {
            ItemClass itemClass = ItemClass.GetForId(this.type);
            return itemClass != null && itemClass.Properties.Contains("DegradationMax") ? (int)itemClass.Properties.GetFloat("DegradationMax") : 0;
        }
    }

    public void Read(BinaryReader _br)
    {
        this.type = _br.ReadInt32();
        this.UseTimes = _br.ReadInt32();
    }

    public void Write(BinaryWriter _bw)
    {
        _bw.Write(this.type);
        _bw.Write(this.UseTimes);
    }
}
