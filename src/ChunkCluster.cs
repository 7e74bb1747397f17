/// <summary>
/// The chunks of one world layer, and the provider they come from.
/// </summary>
public class ChunkCluster : WorldChunkCache
{
    public ChunkProvider ChunkProvider;

    public ChunkCluster(ChunkProvider _provider)
    {
        this.ChunkProvider = _provider;
    }

    /// <summary>The block at the world position; air where no chunk is loaded.</summary>
    public BlockValue GetBlock(Vector3i _pos)
    {
        Chunk chunk = this.GetChunkSync(World.toChunkXZ(_pos.x), World.toChunkXZ(_pos.z));
        if (chunk == null || _pos.y < 0 || _pos.y >= Chunk.kHeight)
        {
            return BlockValue.Air;
        }
        return chunk.GetBlock(World.toBlockXZ(_pos.x), _pos.y, World.toBlockXZ(_pos.z));
    }

    /// <summary>Saves each modified chunk through the provider.</summary>
    public void SaveModifiedChunks()
    {
        foreach (Chunk chunk in this.GetChunkArrayCopySync())
        {
            if (chunk.isModified)
            {
                this.ChunkProvider.SaveChunk(chunk);
            }
        }
    }
}
