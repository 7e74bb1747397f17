/// <summary>The player's backpack window, which windows over a container open beside them.</summary>
public class XUiC_BackpackWindow : XUiController
{
	/// <summary>Its window's name (hidden, as the trigger window names it).</summary>
	public static string ID = A.US.ZZ(266098);
}
