/// <summary>
/// An integer pair: a chunk position (x, z) or a size.
/// </summary>
public struct Vector2i
{
    public int x;
    public int y;

    public Vector2i(int _x, int _y)
    {
        this.x = _x;
        this.y = _y;
    }

    public override string ToString()
    {
        return this.x + ", " + this.y;
    }
}
