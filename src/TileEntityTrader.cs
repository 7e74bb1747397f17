/// <summary>The tile entity of a trader's stand or a vending machine: the trader's stock.</summary>
public class TileEntityTrader : TileEntity
{
	public TraderData TraderData = new TraderData();

	public TileEntityTrader(Chunk _chunk) : base(_chunk)
	{
	}

	public override TileEntityType GetTileEntityType()
	{
		return TileEntityType.Trader;
	}
}
