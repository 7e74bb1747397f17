/// <summary>The tile entity of a sign block: the text written on it.</summary>
public class TileEntitySign : TileEntity
{
	private string text = string.Empty;

	public TileEntitySign(Chunk _chunk) : base(_chunk)
	{
	}

	public override TileEntityType GetTileEntityType()
	{
		return TileEntityType.Sign;
	}

	public string GetText()
	{
		return this.text;
	}

	/// <summary>Writes the text; _syncData marks the sign modified so that the change is saved and its listeners hear it.</summary>
	public void SetText(string _text, bool _syncData = true)
	{
		this.text = _text;
		if (_syncData)
		{
			this.SetModified();
		}
	}
}
