/// <summary>What runs a view of the XUi.</summary>
public class XUiController
{
}
