/// <summary>The values of an item's or block's CreativeMode: where the creative menu lists it.</summary>
public class EnumCreativeMode
{
	/// <summary>Never listed (for developers).</summary>
	public const string Dev = "Dev";

	/// <summary>Listed in the world editor's creative menu.</summary>
	public const string EditCreative = "EditCreative";
}
