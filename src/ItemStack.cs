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

    public ItemStack(ItemValue _itemValue, int _count)
    {
        this.itemValue = _itemValue;
        this.count = _count;
    }

    /// <summary>_count empty stacks.</summary>
    public static ItemStack[] CreateArray(int _count)
    {
        ItemStack[] stacks = new ItemStack[_count];
        for (int i = 0; i < _count; i++)
        {
            stacks[i] = ItemStack.Empty.Clone();
        }
        return stacks;
    }

    public ItemStack Clone()
    {
        return new ItemStack(this.itemValue.Clone(), this.count);
    }

    /// <summary>A copy of each stack.</summary>
    public static ItemStack[] Clone(ItemStack[] _stacks)
    {
        ItemStack[] copy = new ItemStack[_stacks.Length];
        for (int i = 0; i < _stacks.Length; i++)
        {
            copy[i] = _stacks[i].Clone();
        }
        return copy;
    }

    /// <summary>Makes the stack empty.</summary>
    public void Clear()
    {
        this.itemValue = ItemValue.None.Clone();
        this.count = 0;
    }

    /// <summary>A stack as saves before tile entity version 3 hold it; no save of this game does, and the form read is the current one.</summary>
    public ItemStack ReadOld(BinaryReader _br)
    {
        return this.Read(_br);
    }

    /// <summary>Writes the stack as a change from _baseline: its item, and its count less the baseline's.</summary>
    public void WriteDelta(BinaryWriter _bw, ItemStack _baseline)
    {
        this.itemValue.Write(_bw);
        _bw.Write(this.count - _baseline.count);
    }

    /// <summary>Takes the change WriteDelta wrote: the item it names, with _baseline's count plus the change.</summary>
    public ItemStack ReadDelta(BinaryReader _br, ItemStack _baseline)
    {
        int baseCount = _baseline.count;
        this.itemValue.Read(_br);
        this.count = baseCount + _br.ReadInt32();
        return this;
    }

    /// <summary>The same number of the same item.</summary>
    public bool Equals(ItemStack _other)
    {
        return _other != null && this.count == _other.count && this.itemValue.type == _other.itemValue.type;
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
