/// <summary>The lock of a secure block (a door or hatch), kept in its lower cell.</summary>
public class TileEntitySecureDoor : TileEntitySecure
{
	public TileEntitySecureDoor(Chunk _chunk) : base(_chunk)
	{
	}

	public override TileEntityType GetTileEntityType()
	{
		return TileEntityType.SecureDoor;
	}
}
