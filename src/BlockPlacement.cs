/// <summary>Where a block a player holds goes.</summary>
public class BlockPlacement
{
    /// <summary>The cell of a chunk cluster the block is placed into, and the value it gets there.</summary>
    public class Result
    {
        public int clrIdx;
        public Vector3i blockPos;
        public BlockValue blockValue;

        public Result(int _clrIdx, Vector3i _blockPos, BlockValue _blockValue)
        {
            this.clrIdx = _clrIdx;
            this.blockPos = _blockPos;
            this.blockValue = _blockValue;
        }
    }
}
