using System.Collections.Generic;

/// <summary>
/// Loot placeholder blocks: a placeholder placed by world generation becomes one of the blocks
/// listed for it, picked at random (keeping its rotation).
/// </summary>
public class LootPlaceholderMap
{
    private Dictionary<int, List<BlockValue>> placeholders = new Dictionary<int, List<BlockValue>>();

    public void Add(BlockValue _placeholder, BlockValue _block)
    {
        List<BlockValue> blocks;
        if (!this.placeholders.TryGetValue(_placeholder.type, out blocks))
        {
            blocks = this.placeholders[_placeholder.type] = new List<BlockValue>();
        }
        blocks.Add(_block);
    }

    /// <summary>The block that stands for the placeholder; any other block as it is.</summary>
    public BlockValue Replace(BlockValue _blockValue, System.Random _random)
    {
        List<BlockValue> blocks;
        if (!this.placeholders.TryGetValue(_blockValue.type, out blocks))
        {
            return _blockValue;
        }
        BlockValue block = blocks[_random.Next(blocks.Count)];
        block.rotation = _blockValue.rotation;
        return block;
    }
}
