/// <summary>
/// The cells a block of several cells takes, from its parent cell.
/// </summary>
public class MultiBlockArray
{
    /// <summary>The parent cell of the child cell at the position.</summary>
    public Vector3i GetParentPos(Vector3i _childPos, BlockValue _blockValue)
    {
        return _childPos + _blockValue.parent;
    }
}
