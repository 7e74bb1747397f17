/// <summary>
/// A step of a generated world's chunk making that runs after the terrain: it may read and write
/// the chunk and its +X, +Z and diagonal neighbours.
/// </summary>
public interface IWorldDecorator
{
    void DecorateChunkOverlapping(World _world, Chunk _chunk, Chunk cXp1Z, Chunk cXZp1, Chunk cXp1Zp1, int seed);
}
