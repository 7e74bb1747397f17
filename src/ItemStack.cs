using System.IO;

/// <summary>
/// A number of one item, as an inventory slot or a recipe ingredient holds it.
/// </summary>
public class ItemStack
{
    /// <summary>The shared empty stack; callers that change a stack take Empty.Clone().</summary>
    public static readonly ItemStack Empty = new ItemStack(ItemValue.None, 0);

    public ItemValue itemValue;

    public int count;

    public ItemStack()
    {
        this.itemValue = ItemValue.None.Clone();
    }

    public ItemStack(ItemValue _itemValue, int _count)
    {
        this.itemValue = _itemValue;
        this.count = _count;
    }

    public ItemStack Clone()
    {
        return new ItemStack(this.itemValue.Clone(), this.count);
    }

    public bool IsEmpty()
    {
        return this.count < 1 || this.itemValue.IsEmpty();
    }

    public ItemStack Read(BinaryReader _br)
    {
        this.count = _br.ReadInt32();
        this.itemValue.Read(_br);
        return this;
    }

    public void Write(BinaryWriter _bw)
    {
        _bw.Write(this.count);
        this.itemValue.Write(_bw);
    }
}
