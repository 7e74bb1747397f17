/// <summary>
/// A player's in-game UI, with the list of collected-item notifications.
/// </summary>
public class XUi
{
	public XUiC_CollectedItemList CollectedItemList = new XUiC_CollectedItemList();
}
