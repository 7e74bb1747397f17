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

    public static Vector2i operator +(Vector2i _a, Vector2i _b)
    {
        return new Vector2i(_a.x + _b.x, _a.y + _b.y);
    }

    public override string ToString()
    {
        return this.x + ", " + this.y;
    }
}
