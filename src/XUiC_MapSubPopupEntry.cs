/*
 * One icon choice in the waypoint icon sub-popup. Pressing it highlights the entry, tells the map
 * area which sprite was chosen, and opens the waypoint-name prompt beside the sub-popup at a
 * height set by the entry's index. Hover and visibility changes update the highlight, and Reset
 * clears it.
 */
using System;
using UnityEngine;

public class XUiC_MapSubPopupEntry : XUiController
{
	public override void Init()
	{
		base.Init();
		this.OnPress += new XUiEvent_OnPressEventHandler(this.OnEntryPressed);
		this.OnVisiblity += new XUiEvent_OnVisibilityChanged(this.OnVisibilityChanged);
	}

	private void OnVisibilityChanged(XUiController _sender, OnVisibilityEventArgs _e)
	{
		// Any visibility change clears the highlight, so a chosen entry is not still lit when the
		// sub-popup opens again.
		this.SetHighlighted(false);
	}

	public void SetIndex(int _idx)
	{
		this.index = _idx;
	}

	public void SetSpriteName(string _s)
	{
		this.spriteName = _s;
		// Searches the parent's children rather than its own and sets the sprite on each view
		// whose ID is "icon", ignoring case.
		for (int i = 0; i < this.Parent.Children.Count; i++)
		{
			XUiView viewComponent = this.Parent.Children[i].ViewComponent;
			if (viewComponent.ID.ToLower() == "icon")
			{
				XUiV_Sprite xuiV_Sprite = (XUiV_Sprite)viewComponent;
				xuiV_Sprite.SpriteName = _s;
			}
		}
	}

	protected override void OnHovered(OnHoverEventArgs _e)
	{
		this.SetHighlighted(_e.IsOver);
		if (_e.IsOver)
		{
			Audio.Manager.PlayInsidePlayerHead("ui_roll_over", 0UL);
		}
	}

	private void OnEntryPressed(XUiController _sender, EventArgs _e)
	{
		this.SetHighlighted(true);
		((XUiC_MapArea)this.xui.GetWindow("mapArea").Controller).OnWaypointEntryChosen(this.spriteName);
		XUiC_MapEnterWaypoint xuiC_MapEnterWaypoint = this.xui.GetWindow("enterWaypointName").Controller.GetChildByType<XUiC_MapEnterWaypoint>();
		XUiV_Window window = this.xui.GetWindow("mapSubPopupWindow");
		// The prompt opens 43 to the right of the sub-popup and 43 lower per row, so index 2 gives
		// an offset of (43, -86).
		Vector2i position = window.Position + new Vector2i(43, this.index * -43);
		xuiC_MapEnterWaypoint.Show(position);
	}

	private void SetHighlighted(bool _isOver)
	{
		XUiV_Sprite xuiV_Sprite = (XUiV_Sprite)this.viewComponent;
		if (xuiV_Sprite != null)
		{
			xuiV_Sprite.Color = (_isOver ? new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue) : new Color32(64, 64, 64, byte.MaxValue));
			xuiV_Sprite.SpriteName = (_isOver ? "menu_empty3px" : "menu_empty");
		}
	}

	public void Reset()
	{
		this.SetHighlighted(false);
	}

	private int index;

	private string spriteName;
}
