/// <summary>The tile entity of a powered block (a spotlight): its kind of power item.</summary>
public class TileEntityPowered : TileEntity
{
	public TileEntityPowered(Chunk _chunk) : base(_chunk)
	{
	}

	public virtual PowerItem.PowerItemTypes PowerItemType
	{
		get
		{
			return PowerItem.PowerItemTypes.Consumer;
		}
	}

	public override TileEntityType GetTileEntityType()
	{
		return TileEntityType.Powered;
	}
}
