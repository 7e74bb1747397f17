/// <summary>
/// A side of a block cell.
/// </summary>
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
