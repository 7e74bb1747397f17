/// <summary>
/// The chunks of one world layer, and the provider they come from.
/// </summary>
public class ChunkCluster : WorldChunkCache
{
    public ChunkProvider ChunkProvider;

    /// <summary>True for a cluster that holds all its chunks at once instead of streaming them around players; the world's cluster streams them.</summary>
    public bool IsFixedSize;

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

    /// <summary>Makes the terrain cells beside the position (and the one at it) in its row fully solid, where their chunks are loaded.</summary>
    public void SnapTerrainToPositionAroundLocal(Vector3i _pos)
    {
        for (int x = _pos.x - 1; x <= _pos.x + 1; x++)
        {
            for (int z = _pos.z - 1; z <= _pos.z + 1; z++)
            {
                Chunk chunk = this.GetChunkSync(World.toChunkXZ(x), World.toChunkXZ(z));
                if (chunk != null && _pos.y >= 0 && _pos.y < Chunk.kHeight && chunk.GetBlock(World.toBlockXZ(x), _pos.y, World.toBlockXZ(z)).Block.IsTerrain())
                {
                    chunk.SetDensity(World.toBlockXZ(x), _pos.y, World.toBlockXZ(z), MarchingCubes.DensityTerrain);
                }
            }
        }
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
