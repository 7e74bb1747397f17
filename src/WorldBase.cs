/// <summary>
/// What blocks and tile entities see of the world they sit in.
/// </summary>
public abstract class WorldBase : IBlockAccess
{
    public abstract BlockValue GetBlock(int _x, int _y, int _z);

    public abstract BlockValue GetBlock(int _clrIdx, int _x, int _y, int _z);

    public abstract TileEntity GetTileEntity(int _clrIdx, Vector3i _pos);

    public abstract void SetBlockRPC(Vector3i _pos, BlockValue _bv);

    public abstract BlockValue GetBlock(Vector3i _pos);

    public abstract Chunk GetChunkFromWorldPos(Vector3i _pos);

    public abstract bool IsRemote();

    public abstract GameManager GetGameManager();

    public abstract ulong GetWorldTime();
}
