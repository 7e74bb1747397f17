/// <summary>A set of a block's sides, one bit each in the order of BlockFace.</summary>
[System.Flags]
public enum BlockFaceFlag
{
    None = 0,
    Top = 1,
    Bottom = 2,
    North = 4,
    West = 8,
    South = 16,
    East = 32,
    All = 63
}
