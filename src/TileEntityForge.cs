/// <summary>A forge's state: the stacks of its fuel, input and output grids.</summary>
public class TileEntityForge : TileEntity
{
    public ItemStack[] fuel = ItemStack.CreateArray(3);

    public ItemStack[] input = ItemStack.CreateArray(3);

    public ItemStack[] output = ItemStack.CreateArray(3);

    public TileEntityForge(Chunk _chunk) : base(_chunk)
    {
    }

    public override TileEntityType GetTileEntityType()
    {
        return TileEntityType.Forge;
    }
}
