/// <summary>
/// A paint texture a player may put on a block's face: its texture in the opaque atlas, its group and
/// name, what painting with it costs, and the perk (LockedByPerk, empty for none) and level that unlock it.
/// </summary>
public class BlockTextureData
{
	public int TextureID;

	public string Name = string.Empty;

	public string Group = string.Empty;

	public int PaintCost = 1;

	public string LockedByPerk = string.Empty;

	public int RequiredLevel;
}
