namespace RWG2.PathGenerators
{
    /// <summary>
    /// A highway that crosses from one biome into another; laid like a highway.
    /// </summary>
    public class PathInterbiomeHighway : PathHighway
    {
    }
}
