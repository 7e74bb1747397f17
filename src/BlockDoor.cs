/// <summary>
/// A door ("Class" Door): closed it blocks movement, open it lets entities pass. Bit 0 of the
/// block's meta value tells that it is open.
/// </summary>
public class BlockDoor : Block
{
    public bool IsOpen(WorldBase _world, int _x, int _y, int _z)
    {
        return (_world.GetBlock(_x, _y, _z).meta & 1) != 0;
    }

    public override bool IsMovementBlocked(WorldBase _world, Vector3i _blockPos, BlockValue _blockValue, BlockFace _face)
    {
        return (_blockValue.meta & 1) == 0;
    }
}
