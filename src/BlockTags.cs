/// <summary>What a block is, as its Tags property lists it (comma separated).</summary>
[System.Flags]
public enum BlockTags
{
    None = 0,
    Door = 1,
    Window = 2
}
