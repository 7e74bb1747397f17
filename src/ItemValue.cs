using System.IO;

/// <summary>
/// One item or block as it sits in a stack: its type (a block id below Block.ItemsStartHere, an
/// item id from there on), its quality, its wear and what is fitted to it. Type 0 is no item.
/// </summary>
public class ItemValue
{
    public static readonly ItemValue None = new ItemValue(0);

    public int type;

    public int Quality;

    /// <summary>How many times the item was used; it breaks at MaxUseTimes.</summary>
    public int UseTimes;

    /// <summary>The ammunition loaded (for a gun) or kept (for other items).</summary>
    public int Meta;

    public byte SelectedAmmoTypeIndex;

    /// <summary>The parts it is assembled from, or null for an item that has none.</summary>
    public ItemValue[] Parts;

    public ItemValue[] Attachments = new ItemValue[0];

    public ItemValue(int _type, bool _bCreateDefaultParts = false)
    {
        this.type = _type;
    }

    public ItemClass ItemClass
    {
        get { return ItemClass.GetForId(this.type); }
    }

    public bool HasQuality
    {
        get { return this.ItemClass != null && this.ItemClass.HasQuality; }
    }

    /// <summary>The uses the item lasts (its class's DegradationMax); 0 for an item that does not wear.</summary>
    public int MaxUseTimes
    {
        get
        {
            string value;
            return this.ItemClass != null && this.ItemClass.Properties.Values.TryGetValue("DegradationMax", out value) ? int.Parse(value) : 0;
        }
    }

    public bool IsEmpty()
    {
        return this.type == 0;
    }

    public BlockValue ToBlockValue()
    {
        BlockValue value = BlockValue.Air;
        value.type = this.type;
        return value;
    }

    /// <summary>It becomes no item.</summary>
    public void Clear()
    {
        this.type = 0;
        this.Quality = 0;
        this.UseTimes = 0;
        this.Meta = 0;
        this.Parts = null;
        this.Attachments = new ItemValue[0];
    }

    public ItemValue Clone()
    {
        ItemValue clone = (ItemValue)this.MemberwiseClone();
        clone.Parts = this.Parts == null ? null : (ItemValue[])this.Parts.Clone();
        clone.Attachments = (ItemValue[])this.Attachments.Clone();
        return clone;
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
