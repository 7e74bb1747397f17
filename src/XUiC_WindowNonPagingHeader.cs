/*
 * Shows a window's header text. While open, it puts drag-and-drop into menu mode and closes the
 * clubPopup window and the FocusHealthState NGUI window. On close, it leaves menu mode and
 * deselects the current entry.
 */
using System;

public class XUiC_WindowNonPagingHeader : XUiController
{
	private XUiV_Label headerLabel;

	public override void Init()
	{
		base.Init();
		XUiController childById = base.GetChildById("lblName");
		if (childById != null)
		{
			// If no lblName child exists, the label stays null and SetHeader does nothing.
			this.headerLabel = (XUiV_Label)childById.ViewComponent;
		}
	}

	public void SetHeader(string name)
	{
		if (this.headerLabel != null)
		{
			this.headerLabel.Text = name;
		}
	}

	public override void OnOpen()
	{
		base.OnOpen();
		if (this.xui.playerUI.windowManager.Contains("clubPopup") && this.xui.playerUI.windowManager.IsWindowOpen("clubPopup"))
		{
			this.xui.playerUI.windowManager.Close("clubPopup");
		}
		if (this.xui.playerUI.nguiWindowManager.IsShowing(EnumNGUIWindow.FocusHealthState))
		{
			this.xui.playerUI.nguiWindowManager.Close(EnumNGUIWindow.FocusHealthState);
		}
		this.xui.dragAndDrop.InMenu = true;
	}

	public override void OnClose()
	{
		base.OnClose();
		this.xui.dragAndDrop.InMenu = false;
		if (this.xui.currentSelectedEntry != null)
		{
			this.xui.currentSelectedEntry.Selected = false;
		}
	}
}
