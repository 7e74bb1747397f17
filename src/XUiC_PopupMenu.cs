/*
 * Shows a popup menu near the mouse, built from a list of MenuItemEntry objects. SetupItems stores
 * the list and the cursor position and marks the menu dirty. The next Update fills the row
 * controllers, whose ItemEntry setters report text widths back through UpdateMenuWidth, then sizes
 * the frames and places the menu on screen. Rows set IsOver while hovered. A release away from the
 * rows, or a press on a row, calls ClearItems, and the following dirty pass hides the menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class XUiC_PopupMenu : XUiController
{
	private Vector2i _mousePos;
	private Vector2 _mousePosAbsolute;
	private Vector2i _offsetPosition;
	public bool IsOver;
	private XUiController gridMenu;
	private XUiController frameOutline;
	private XUiController frame;
	private List<MenuItemEntry> menuItems = new List<MenuItemEntry>();
	private int menuWidth;

	public int MenuWidth
	{
		get
		{
			return this.menuWidth;
		}

		private set
		{
			this.menuWidth = value;
		}
	}

	/// <summary>
	/// The list is stored, not copied, so ClearItems later empties the caller's list too. MenuWidth
	/// restarts at zero so only the new rows set it, and the cursor is captured here, so the menu
	/// opens where the mouse was at this call.
	/// </summary>
	public void SetupItems(List<MenuItemEntry> newMenuItems, Vector2i offsetPosition)
	{
		this.MenuWidth = 0;
		this.IsOver = false;
		this.menuItems = newMenuItems;
		this._mousePos = this.xui.GetMouseXUIPosition();
		this._mousePosAbsolute = this.xui.playerUI.uiCamera.GetMousePosition();
		this._offsetPosition = offsetPosition;
		this.IsDirty = true;
	}

	/// <summary>
	/// Places the menu at the captured cursor. On each axis where the grid would pass the camera
	/// rect, it flips the menu to the other side and sets the offset's sign the same way. The grid
	/// size is divided by the pixel ratio factor before it is compared with the absolute mouse
	/// position. If the child is not a grid, the position is left unchanged.
	/// </summary>
	private void adjustListLocation()
	{
		XUiV_Grid contentGrid = this.gridMenu.GetChildById("content").ViewComponent as XUiV_Grid;
		if (contentGrid == null)
		{
			return;
		}
		float num = (float)contentGrid.Size.x / XUi.GetPixelRatioFactor();
		float num2 = (float)contentGrid.Size.y / XUi.GetPixelRatioFactor();
		Rect screenSpaceCameraRect = LocalPlayerUI.GetScreenSpaceCameraRect(this.xui.playerUI.uiCamera.cachedCamera);
		Vector2i vector2i = this._mousePos;
		if (this._mousePosAbsolute.x + num > screenSpaceCameraRect.xMax)
		{
			vector2i.x = this._mousePos.x - contentGrid.Size.x;
			this._offsetPosition.x = ((this._offsetPosition.x >= 0) ? (-this._offsetPosition.x) : this._offsetPosition.x);
		}
		else if (this._mousePosAbsolute.x - num < screenSpaceCameraRect.xMin)
		{
			vector2i.x = this._mousePos.x + contentGrid.Size.x;
			this._offsetPosition.x = ((this._offsetPosition.x >= 0) ? this._offsetPosition.x : (-this._offsetPosition.x));
		}
		if (this._mousePosAbsolute.y - num2 < screenSpaceCameraRect.yMin)
		{
			vector2i.y = this._mousePos.y + contentGrid.Size.y;
			this._offsetPosition.y = ((this._offsetPosition.y >= 0) ? this._offsetPosition.y : (-this._offsetPosition.y));
		}
		else if (this._mousePosAbsolute.y + num2 > screenSpaceCameraRect.yMax)
		{
			vector2i.y = this._mousePos.y - contentGrid.Size.y;
			this._offsetPosition.y = ((this._offsetPosition.y >= 0) ? (-this._offsetPosition.y) : this._offsetPosition.y);
		}
		base.ViewComponent.Position = vector2i + this._offsetPosition;
	}

	/// <summary>
	/// Only grows, so once every row has reported, MenuWidth is the widest printed text.
	/// </summary>
	internal void UpdateMenuWidth(int rowWidth)
	{
		if (rowWidth > this.MenuWidth)
		{
			this.MenuWidth = rowWidth;
		}
	}

	public void ClearItems()
	{
		this.menuItems.Clear();
		this.IsDirty = true;
	}

	/// <summary>
	/// Registers itself as the menu that rows reach through xui.currentPopupMenu, and gives the
	/// grid the same sort order as this panel.
	/// </summary>
	public override void Init()
	{
		base.Init();
		this.xui.currentPopupMenu = this;
		this.gridMenu = base.GetChildById("content");
		this.frameOutline = base.GetChildById("frameOutline");
		this.frame = base.GetChildById("frame");
		base.ViewComponent.IsVisible = false;
		UIPanel component = base.ViewComponent.UiTransform.GetComponent<UIPanel>();
		component.sortingOrder = 3;
		XUiV_Grid contentGrid = this.gridMenu.ViewComponent as XUiV_Grid;
		contentGrid.PanelSortOrder = component.sortingOrder;
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// A left button release or right stick release while no row is hovered dismisses the menu.
		// ClearItems sets IsDirty, so the block below hides the menu in the same frame.
		if (this.menuItems.Count > 0 && !this.IsDirty)
		{
			bool flag = this.xui.playerUI.uiCamera.GetMouseButtonUp(UICamera.MouseButton.LeftButton, false);
			flag |= this.xui.playerUI.playerInput.GUIActions.RightStick.WasReleased;
			if (flag && !this.IsOver)
			{
				this.ClearItems();
			}
		}
		if (this.IsDirty)
		{
			if (this.menuItems.Count == 0)
			{
				this.IsDirty = false;
				base.ViewComponent.IsVisible = false;
				return;
			}
			// Assigning ItemEntry reports each row's text width through UpdateMenuWidth. MenuWidth is
			// therefore final only after this loop. Items beyond the number of rows are not shown,
			// and unused rows are hidden.
			XUiController[] childrenByType = this.gridMenu.GetChildrenByType<XUiC_PopupMenuItem>(null);
			for (int i = 0; i < childrenByType.Length; i++)
			{
				XUiC_PopupMenuItem xUiC_PopupMenuItem = (XUiC_PopupMenuItem)childrenByType[i];
				if (i < this.menuItems.Count)
				{
					xUiC_PopupMenuItem.ItemEntry = this.menuItems[i];
					xUiC_PopupMenuItem.ViewComponent.IsVisible = true;
				}
				else
				{
					xUiC_PopupMenuItem.ItemEntry = null;
					xUiC_PopupMenuItem.ViewComponent.IsVisible = false;
				}
			}
			for (int j = 0; j < childrenByType.Length; j++)
			{
				XUiC_PopupMenuItem xUiC_PopupMenuItem2 = (XUiC_PopupMenuItem)childrenByType[j];
				xUiC_PopupMenuItem2.SetWidth(this.MenuWidth + 60);
			}
			XUiView frameView = this.frame.ViewComponent;
			// For example, three items and a MenuWidth of 120 give a 180 by 129 grid and frame,
			// and a 186 by 135 root and outline.
			Vector2i v = new Vector2i(this.MenuWidth + 60, this.menuItems.Count * 43);
			this.gridMenu.ViewComponent.Size = v;
			frameView.Size = v;
			XUiView outlineView = this.frameOutline.ViewComponent;
			v = new Vector2i(this.MenuWidth + 60 + 6, this.menuItems.Count * 43 + 6);
			base.ViewComponent.Size = v;
			outlineView.Size = v;
			this.adjustListLocation();
			this.IsDirty = false;
			base.ViewComponent.IsVisible = true;
		}
	}
}
