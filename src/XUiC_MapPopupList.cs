/*
 * Wires the map popup's first two children to actions. The first asks the map area to set a
 * waypoint. The second opens the icon sub-popup beside this popup and resets its entries'
 * highlights.
 */
using System;

public class XUiC_MapPopupList : XUiController
{
	public override void Init()
	{
		base.Init();
		// Child order matters: index 0 must be the set-waypoint entry and index 1 the icon-choice
		// entry.
		base.children[0].OnPress += new XUiEvent_OnPressEventHandler(this.OnSetWaypointPressed);
		base.children[1].OnPress += new XUiEvent_OnPressEventHandler(this.OnChooseIconPressed);
		XUiV_Window window = this.xui.GetWindow("mapPopupWindow");
		window.Panel.sortingOrder = 1;
		XUiV_Grid xuiV_Grid = this.viewComponent as XUiV_Grid;
		xuiV_Grid.PanelSortOrder = 1;
	}

	private void OnSetWaypointPressed(XUiController _sender, EventArgs _e)
	{
		((XUiC_MapArea)this.xui.GetWindow("mapArea").Controller).OnSetWaypoint();
	}

	private void OnChooseIconPressed(XUiController _sender, EventArgs _e)
	{
		XUiC_MapPopupEntry xuiC_MapPopupEntry = _sender as XUiC_MapPopupEntry;
		if (xuiC_MapPopupEntry != null)
		{
			XUiV_Window window = this.xui.GetWindow("mapPopupWindow");
			XUiV_Window window2 = this.xui.GetWindow("mapSubPopupWindow");
			window2.Position = window.Position + new Vector2i(199, -46);
			// The sub-popup starts 199 to the right of and 46 below the popup. A negative y moves
			// it up by its own height, so a popup at y 20 gives -26, and a height of 300 lifts
			// that to 274.
			if (window2.Position.y < 0)
			{
				window2.Position = new Vector2i(window2.Position.x, window2.Position.y + window2.Size.y);
			}
			window2.IsVisible = true;
			window2.Controller.GetChildByType<XUiC_MapSubPopupList>().ResetEntries();
		}
	}
}
