/// <summary>The tile entity of a trader's stand or a vending machine: the trader's stock.</summary>
public class TileEntityTrader : TileEntity
{
	public TraderData TraderData;

	public TileEntityTrader(TraderData _traderData)
	{
		this.TraderData = _traderData;
	}
}
