/// <summary>The data a block in the world keeps beyond its value: a container's items, a trader's stock.</summary>
public class TileEntity
{
}
