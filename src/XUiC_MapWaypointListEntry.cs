/*
 * Drives one row of the map's waypoint list: the row shows a waypoint, highlights on hover, and
 * becomes the list's selection when clicked. Init finds the sibling list controller and hooks the
 * background's hover, press and scroll events. Pressing a row clears the Selected flag on every
 * sibling row before selecting itself and recording its waypoint on the list. All background
 * changes go through RefreshBackground, which also resyncs the tracking icon.
 */
using System;
using Audio;
using UnityEngine;

public class XUiC_MapWaypointListEntry : XUiController
{
	public int Index;

	public XUiV_Sprite Background;

	public XUiV_Sprite Sprite;

	public XUiV_Label Name;

	public XUiV_Label Distance;

	public XUiV_Sprite Tracking;

	public Waypoint Waypoint;

	private bool isSelected;

	private XUiC_MapWaypointList waypointList;

	/// <summary>
	/// Setting this restyles the row at once with hover treated as off, so a freshly deselected row
	/// shows the idle look even if the pointer is over it.
	/// </summary>
	public bool Selected
	{
		get
		{
			return isSelected;
		}
		set
		{
			isSelected = value;
			RefreshBackground(false);
		}
	}

	public override void Init()
	{
		base.Init();
		// The list is looked up on the parent, not on this row, so the row must sit beside a child
		// with id "waypointTabList".
		waypointList = (XUiC_MapWaypointList)Parent.GetChildById("waypointTabList");
		Background = (XUiV_Sprite)GetChildById("background").ViewComponent;
		Sprite = (XUiV_Sprite)GetChildById("sprite").ViewComponent;
		Tracking = (XUiV_Sprite)GetChildById("tracking").ViewComponent;
		Name = (XUiV_Label)GetChildById("name").ViewComponent;
		Distance = (XUiV_Label)GetChildById("distance").ViewComponent;
		Background.Controller.OnHover += Background_OnHover;
		Background.Controller.OnPress += Background_OnPress;
		Background.Controller.OnScroll += Background_OnScroll;
	}

	private void Background_OnScroll(XUiController _sender, OnScrollEventArgs _e)
	{
		// A positive wheel delta pages down and anything else, including zero, pages up.
		if (_e.Delta > 0f)
		{
			waypointList.HandlePageDown();
		}
		else
		{
			waypointList.HandlePageUp();
		}
	}

	private void Background_OnHover(XUiController _sender, OnHoverEventArgs _e)
	{
		// Rows with no waypoint never show the hover highlight or play the blip.
		RefreshBackground(_e.IsOver && Waypoint != null);
		if (_e.IsOver && Waypoint != null)
		{
			Manager.PlayInsidePlayerHead("SelBlip");
		}
	}

	private void Background_OnPress(XUiController _sender, EventArgs _e)
	{
		// Clicking an empty row only clears its own flag and leaves the list's current selection
		// unchanged.
		if (Waypoint == null)
		{
			Selected = false;
			return;
		}
		// This row is one of the parent's children, so it is cleared here too and re-selected only
		// after the list fields are set.
		for (int i = 0; i < Parent.Children.Count; i++)
		{
			XUiController xUiController = Parent.Children[i];
			if (xUiController is XUiC_MapWaypointListEntry)
			{
				((XUiC_MapWaypointListEntry)Parent.Children[i]).Selected = false;
			}
		}
		waypointList.SelectedWaypoint = Waypoint;
		waypointList.SelectedWaypointEntry = this;
		Selected = true;
	}

	public override void OnOpen()
	{
		base.OnOpen();
		Tracking.IsVisible = Waypoint != null && Waypoint.bTracked;
	}

	private void RefreshBackground(bool _hover)
	{
		// Selected wins over hover: a selected row keeps the white spirit sprite whether or not
		// the pointer is over it.
		if (Background != null)
		{
			if (isSelected)
			{
				Background.Color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				Background.SpriteName = "ui_game_symbol_map_waypoint_spirit";
			}
			else if (_hover)
			{
				Background.Color = new Color32(96, 96, 96, byte.MaxValue);
				Background.SpriteName = "ui_game_symbol_map_waypoint_tooltip";
			}
			else
			{
				Background.Color = new Color32(64, 64, 64, byte.MaxValue);
				Background.SpriteName = "ui_game_symbol_map_waypoint_tooltip";
			}
		}
		Tracking.IsVisible = Waypoint != null && Waypoint.bTracked;
	}
}
