/// <summary>
/// Block helpers of world building.
/// </summary>
public static class BlockTools
{
    /// <summary>True when every cell on the border of the box at _pos of _size is air.</summary>
    public static bool IsCubeBorderEmpty(World _world, Vector3i _pos, Vector3i _size)
    {
        for (int x = 0; x < _size.x; x++)
        {
            for (int y = 0; y < _size.y; y++)
            {
                for (int z = 0; z < _size.z; z++)
                {
                    bool border = x == 0 || y == 0 || z == 0 || x == _size.x - 1 || y == _size.y - 1 || z == _size.z - 1;
                    if (border && !_world.GetBlock(_pos.x + x, _pos.y + y, _pos.z + z).isair)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
}
