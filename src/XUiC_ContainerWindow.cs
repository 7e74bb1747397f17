/// <summary>The window of a container's slots, which closes with the block it belongs to.</summary>
public class XUiC_ContainerWindow : XUiController
{
	/// <summary>Its window's name (hidden, as the trigger window names it).</summary>
	public static string ID = A.US.ZZ(266551);
}
