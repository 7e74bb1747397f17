/// <summary>The tile entity of a powered trigger block (a switch, a sensor) that turns the power it passes on.</summary>
public class TileEntityPoweredTrigger : TileEntityPowered
{
	public TileEntityPoweredTrigger(Chunk _chunk) : base(_chunk)
	{
	}

	public override PowerItem.PowerItemTypes PowerItemType
	{
		get
		{
			return PowerItem.PowerItemTypes.Trigger;
		}
	}

	public override TileEntityType GetTileEntityType()
	{
		return TileEntityType.PoweredTrigger;
	}
}
