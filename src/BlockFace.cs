/// <summary>A side of a block.</summary>
public enum BlockFace : byte
{
    Top,
    Bottom,
    North,
    West,
    South,
    East,
    None
}
