/// <summary>A container with a lock (a player's storage box).</summary>
public class TileEntitySecureLootContainer : TileEntitySecure
{
	public TileEntitySecureLootContainer(Chunk _chunk) : base(_chunk)
	{
	}

	public override TileEntityType GetTileEntityType()
	{
		return TileEntityType.SecureLootContainer;
	}
}
