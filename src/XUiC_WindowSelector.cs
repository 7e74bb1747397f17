/// <summary>The header of the player's menu windows, whose tabs open one window each.</summary>
public class XUiC_WindowSelector : XUiController
{
	public const string ID = "windowpaging";

	/// <summary>Highlights the tab (a button named after its window) of the named window.</summary>
	public void SetSelected(string _name)
	{
		foreach (XUiController child in this.GetChildrenByType<XUiController>())
		{
			XUiV_Button tab = child.ViewComponent as XUiV_Button;
			if (tab != null)
			{
				tab.Selected = tab.ID == _name;
			}
		}
	}

	/// <summary>Opens the menu header and the named window beside it.</summary>
	public static void OpenSelectorAndWindow(EntityPlayerLocal _localPlayer, string _selectedPage)
	{
		GUIWindowManager windowManager = LocalPlayerUI.GetUIForPrimaryPlayer().windowManager;
		windowManager.Open(XUiC_WindowSelector.ID, true, false, true);
		windowManager.Open(_selectedPage, false, false, false);
	}
}
