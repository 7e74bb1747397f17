/// <summary>
/// Places a prefab during decoration: iPlaceCount placements are left, and the prefab may be
/// turned (on a copy, PrepareRotate) before it is copied into the chunk and its neighbours.
/// </summary>
public class PrefabModelDecorator
{
    public Prefab prefab;
    public int iPlaceCount;

    public PrefabModelDecorator(Prefab _prefab, int _placeCount)
    {
        this.prefab = _prefab;
        this.iPlaceCount = _placeCount;
    }

    public Vector3i GetSize()
    {
        return this.prefab.size;
    }

    /// <summary>Takes a copy of the prefab to turn, so the shared one stays as it is.</summary>
    public void PrepareRotate()
    {
        this.prefab = this.prefab.Clone();
    }

    public void RotateY()
    {
        this.prefab.RotateY();
    }

    /// <summary>Copies the prefab at world position _pos into the chunk and the generated chunks beside it, and closes its columns to decoration.</summary>
    public void CopyIntoWorldLocal(World _world, Chunk _chunk, Vector3i _pos)
    {
        System.Random random = Utils.RandomFromSeedOnPos(_pos.x, _pos.z, _world.Seed);
        for (int cx = World.toChunkXZ(_pos.x); cx <= World.toChunkXZ(_pos.x + this.prefab.size.x - 1); cx++)
        {
            for (int cz = World.toChunkXZ(_pos.z); cz <= World.toChunkXZ(_pos.z + this.prefab.size.z - 1); cz++)
            {
                Chunk chunk = cx == _chunk.X && cz == _chunk.Z ? _chunk : _world.ChunkCache.ChunkProvider.GetGeneratedChunk(cx, cz);
                this.prefab.CopyBlocksIntoChunk(_world, chunk, _pos, random, true);
                for (int x = 0; x < Chunk.kSize; x++)
                {
                    for (int z = 0; z < Chunk.kSize; z++)
                    {
                        int worldX = chunk.GetBlockWorldPosX(x);
                        int worldZ = chunk.GetBlockWorldPosZ(z);
                        if (worldX >= _pos.x && worldX < _pos.x + this.prefab.size.x && worldZ >= _pos.z && worldZ < _pos.z + this.prefab.size.z)
                        {
                            chunk.SetDecoAllowedAt(x, z, EnumDecoAllowed.NoBigNoSmall);
                        }
                    }
                }
            }
        }
    }
}
