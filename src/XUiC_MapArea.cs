using UnityEngine;

/// <summary>
/// The world map. It shows the world around its middle a block per UI unit, the map window in the
/// middle of the screen; a right click opens the waypoint popup for the place under the pointer, where
/// the player sets the map marker or creates a named waypoint with an icon.
/// </summary>
public class XUiC_MapArea : XUiController
{
	private Vector3 mapMiddlePosition;

	private Vector3 popupPosition;

	private string waypointSprite = string.Empty;

	/// <summary>The map opens at the player, without its popups.</summary>
	public override void OnOpen()
	{
		base.OnOpen();
		this.PositionMapAt(this.xui.playerUI.entityPlayer.GetPosition());
		this.closeAllPopups();
	}

	/// <summary>The map looks at the position.</summary>
	public void PositionMapAt(Vector3 _position)
	{
		this.mapMiddlePosition = _position;
	}

	protected override void OnPressed(OnPressEventArgs _e)
	{
		if (!this.xui.playerUI.uiCamera.GetMouseButtonUp(UICamera.MouseButton.RightButton, false))
		{
			return;
		}
		Vector2i mouse = this.xui.GetMouseXUIPosition();
		this.popupPosition = this.mapMiddlePosition + new Vector3(mouse.x, 0f, mouse.y);
		XUiV_Window popup = this.xui.GetWindow("mapPopupWindow");
		popup.Position = mouse;
		popup.IsVisible = true;
	}

	public void closeAllPopups()
	{
		this.xui.GetWindow("mapPopupWindow").IsVisible = false;
		this.xui.GetWindow("mapSubPopupWindow").IsVisible = false;
		this.xui.GetWindow("enterWaypointName").IsVisible = false;
	}

	/// <summary>The player's map marker moves to the popup's place.</summary>
	public void OnSetWaypoint()
	{
		EntityPlayerLocal player = this.xui.playerUI.entityPlayer;
		GameManager.Instance.World.ObjectOnMapRemove(EnumMapObjectType.MapMarker, player.entityId);
		GameManager.Instance.World.ObjectOnMapAdd(new MapObject(EnumMapObjectType.MapMarker, this.popupPosition, player.entityId));
		this.closeAllPopups();
	}

	public void OnWaypointEntryChosen(string _sprite)
	{
		this.waypointSprite = _sprite;
	}

	/// <summary>A waypoint of the chosen icon and the name at the popup's place joins the player's waypoints and the map.</summary>
	public void OnWaypointCreated(string _name)
	{
		Waypoint waypoint = new Waypoint
		{
			pos = World.worldToBlockPos(this.popupPosition),
			icon = this.waypointSprite,
			name = _name
		};
		this.xui.playerUI.entityPlayer.Waypoints.Add(waypoint);
		GameManager.Instance.World.ObjectOnMapAdd(new MapObjectWaypoint(waypoint));
		this.closeAllPopups();
	}
}
