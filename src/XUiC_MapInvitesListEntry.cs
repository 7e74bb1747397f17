/*
 * One row of the map's invites list, showing a waypoint with icon, name and distance views.
 * Selecting a row puts a marker for its waypoint on the map, and deselecting removes it. Pressing
 * a row first deselects every sibling entry, then records the waypoint and this entry on the
 * parent invites list. Hover and selection together pick the row's background style.
 */
using System;
using UnityEngine;

public class XUiC_MapInvitesListEntry : XUiController
{
	public bool Selected
	{
		get
		{
			return this.isSelected;
		}
		set
		{
			// Only real changes touch the map: selected to unselected removes the marker,
			// unselected to selected adds one, and setting the same value again does neither, so
			// markers are not duplicated.
			if (this.isSelected && !value)
			{
				GameManager.Instance.World.ObjectOnMapRemove(EnumMapObjectType.MapMarker, this.GetMapObjectKey());
			}
			if (!this.isSelected && value)
			{
				MapObjectWaypoint objectOnMap = new MapObjectWaypoint(this.Waypoint);
				objectOnMap.key = this.GetMapObjectKey();
				GameManager.Instance.World.ObjectOnMapAdd(objectOnMap);
			}
			this.isSelected = value;
			this.UpdateBackground(false);
		}
	}

	private int GetMapObjectKey()
	{
		// Keys count down from int.MaxValue by row index, so index 3 gives 2147483644 and each row
		// uses its own key for both adding and removing its marker.
		return int.MaxValue - this.Index;
	}

	public override void Init()
	{
		base.Init();
		this.invitesList = (XUiC_MapInvitesList)this.Parent.GetChildById("invitesTabList");
		this.Background = (XUiV_Sprite)base.GetChildById("background").ViewComponent;
		this.Sprite = (XUiV_Sprite)base.GetChildById("icon").ViewComponent;
		this.Name = (XUiV_Label)base.GetChildById("name").ViewComponent;
		this.Distance = (XUiV_Label)base.GetChildById("distance").ViewComponent;
		this.Background.Controller.OnHover += new XUiEvent_OnHoverEventHandler(this.OnBackgroundHover);
		this.Background.Controller.OnPress += new XUiEvent_OnPressEventHandler(this.OnBackgroundPress);
	}

	private void OnBackgroundHover(XUiController _sender, OnHoverEventArgs _e)
	{
		bool isOver;
		if (this.Waypoint != null)
		{
			isOver = _e.IsOver;
		}
		else
		{
			isOver = false;
		}
		this.UpdateBackground(isOver);
	}

	private void OnBackgroundPress(XUiController _sender, EventArgs _e)
	{
		// A row with no waypoint cannot become selected; pressing it only makes sure it is
		// deselected.
		if (this.Waypoint == null)
		{
			this.Selected = false;
			return;
		}
		// Deselecting each sibling removes its marker first, so among these rows only the pressed
		// row's marker remains.
		for (int i = 0; i < this.Parent.Children.Count; i++)
		{
			XUiController xuiController = this.Parent.Children[i];
			if (xuiController is XUiC_MapInvitesListEntry)
			{
				XUiC_MapInvitesListEntry xuiC_MapInvitesListEntry = (XUiC_MapInvitesListEntry)this.Parent.Children[i];
				xuiC_MapInvitesListEntry.Selected = false;
			}
		}
		this.invitesList.SelectedInvite = this.Waypoint;
		this.invitesList.SelectedInviteEntry = this;
		this.Selected = true;
	}

	private void UpdateBackground(bool _hover)
	{
		XUiV_Sprite background = this.Background;
		if (background != null)
		{
			// Selection outranks hover, so a selected row keeps the bright bordered sprite when
			// the pointer moves on or off it.
			if (this.isSelected)
			{
				background.Color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				background.SpriteName = "menu_empty3px";
				return;
			}
			if (_hover)
			{
				background.Color = new Color32(96, 96, 96, byte.MaxValue);
				background.SpriteName = "menu_empty";
				return;
			}
			background.Color = new Color32(64, 64, 64, byte.MaxValue);
			background.SpriteName = "menu_empty";
		}
	}

	public int Index;

	public XUiV_Sprite Background;

	public XUiV_Sprite Sprite;

	public XUiV_Label Name;

	public XUiV_Label Distance;

	public Waypoint Waypoint;

	private bool isSelected;

	private XUiC_MapInvitesList invitesList;
}
