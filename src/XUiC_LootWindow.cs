/*
 * Shows the contents of one loot container in a grid sized to that container. It also handles
 * closing the container, either by a second press of the Activate input or when the owning group
 * closes it. SetTileEntityChest binds the container and resizes the frame. OpenContainer fills the
 * slots, marks the container as in use and shows the gamepad callouts. CloseContainer plays the
 * close sound, releases the server lock and unbinds the container by passing null back through
 * SetTileEntityChest.
 */
using GUI_2;
using UnityEngine;

public class XUiC_LootWindow : XUiController
{
	public XUiC_LootWindow()
	{
	}

	public override void Init()
	{
		base.Init();
		this.lootContainer = base.GetChildByType<XUiC_LootContainer>();
		this.labelTileEntityName = (XUiV_Label)base.GetChildById("lblTileEntityName").ViewComponent;
		this.panelTileEntityName = (XUiV_Panel)base.GetChildById("panelTileEntityName").ViewComponent;
		this.spriteBorder = (XUiV_Sprite)base.GetChildById("spriteBorder").ViewComponent;
		this.spriteBack = (XUiV_Sprite)base.GetChildById("spriteBack").ViewComponent;
		this.rectBack = (XUiV_Rect)base.GetChildById("containerGrid").ViewComponent;
		this.spriteBoxLine = (XUiV_Sprite)base.GetChildById("spriteBoxLine").ViewComponent;
		this.spriteControllerHints = (XUiV_Sprite)base.GetChildById("ctrlHints").ViewComponent;
		this.labelControllerHints = (XUiV_Label)base.GetChildById("lblHint").ViewComponent;
		this.SortButton = base.GetChildById("sortButton");
		this.SortButton.OnPress += this.SortButtonPressed;
		this.labelControllerHints.TruetypeFont = null;
	}

	private void SortButtonPressed(XUiController _sender, OnPressEventArgs _e)
	{
		XUiM_LootContainer.SortStacks(this.xui);
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// Closing takes a full press-and-release that starts after Activate has been seen up at
		// least once. The press that opened the container therefore cannot close it straight away.
		// Both flags are cleared in OnClose.
		if (this.windowGroup.isShowing)
		{
			if (!this.xui.playerUI.playerInput.PermanentActions.Activate.IsPressed)
			{
				this.activateReleased = true;
			}
			if (this.activateReleased)
			{
				if (this.xui.playerUI.playerInput.PermanentActions.Activate.IsPressed)
				{
					this.readyToExit = true;
				}
				if (this.xui.playerUI.playerInput.PermanentActions.Activate.WasReleased && this.readyToExit)
				{
					this.readyToExit = false;
					this.CloseContainer();
					this.xui.playerUI.windowManager.CloseAllOpenWindows(null);
				}
			}
			// curInputStyle starts at Count, so the first Update always differs from it and
			// applies the hint font and visibility. After that the hints change only when the
			// input style changes.
			UIUtils.InputStyle inputStyle = UIUtils.GetInputStyle(this.xui.playerUI.playerInput);
			if (inputStyle != this.curInputStyle)
			{
				this.curInputStyle = inputStyle;
				this.labelControllerHints.UIFont = UIUtils.GetGamepadFont(this.curInputStyle);
				bool flag2 = this.curInputStyle == UIUtils.InputStyle.Keyboard;
				this.spriteControllerHints.IsVisible = flag2;
				this.labelControllerHints.IsVisible = flag2;
				if (this.curInputStyle == UIUtils.InputStyle.Keyboard)
				{
					this.labelControllerHints.Text = "Hold " + UIUtils.GetKeybindString(this.xui.playerUI.playerInput.PermanentActions.Reload, null) + " to Close";
				}
			}
		}
	}

	/// <summary>
	/// With a null container, only the name label is updated and the layout keeps its last sizes.
	/// CloseContainer relies on this to unbind.
	/// </summary>
	public void SetTileEntityChest(string _lootContainerName, TileEntityLootContainer _te)
	{
		this.te = _te;
		this.lootContainerName = _lootContainerName;
		this.labelTileEntityName.Text = this.lootContainerName;
		if (this.te != null)
		{
			// Each slot is 75 pixels square, and the 43-pixel band is the header row. For a 5x3
			// container, the grid is 375x225 and the window is 375x268. The border is 378x274, the
			// grid rect is 378x228, the header is 378x43 and the name label is 265 wide.
			Vector2i vector2i = new Vector2i(3, 3);
			Vector2i vector2i2 = this.te.GetContainerSize();
			vector2i2 = new Vector2i(vector2i2.x * 75, this.te.GetContainerSize().y * 75);
			this.ViewComponent.Size = vector2i2 + new Vector2i(0, 43);
			this.spriteBorder.Size = vector2i2 + vector2i + new Vector2i(0, 46);
			this.rectBack.Size = vector2i2 + vector2i;
			this.spriteBack.Size = (this.panelTileEntityName.Size = new Vector2i(vector2i2.x + 3, 43));
			this.labelTileEntityName.Size = new Vector2i(vector2i2.x - 110, 43);
			this.lootContainer.SetSlots(this.te, this.te.GetItems());
			if (this.spriteControllerHints != null)
			{
				// Hints are shown only when the grid is wider than 210 pixels, which means three
				// or more columns (225) but not two (150). They are placed 70 and 40 pixels left
				// of the grid's right edge.
				this.spriteControllerHints.IsVisible = (vector2i2.x > 210);
				this.spriteControllerHints.UiTransform.localPosition = new Vector3((float)(vector2i2.x - 70), (float)this.spriteControllerHints.Position.y, 0f);
			}
			if (this.labelControllerHints != null)
			{
				this.labelControllerHints.IsVisible = (vector2i2.x > 210);
				this.labelControllerHints.Position = new Vector2i(vector2i2.x - 40, this.labelControllerHints.Position.y);
				this.labelControllerHints.ForcePositionUpdate = true;
			}
		}
	}

	public override void OnClose()
	{
		this.activateReleased = false;
		this.readyToExit = false;
	}

	/// <summary>
	/// Needs a bound container, because te is used without a null check. The slots are refilled
	/// from the container's current items before the window opens. The gamepad callouts for this
	/// menu are then replaced.
	/// </summary>
	public void OpenContainer()
	{
		this.lootContainer.SetSlots(this.te, this.te.GetItems());
		base.OnOpen();
		this.te.SetUserAccessing(true);
		this.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuLoot);
		this.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.LeftStick, "Move/Select", XUiC_GamepadCalloutWindow.CalloutType.MenuLoot);
		this.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.FaceButtonNorth, "Sort", XUiC_GamepadCalloutWindow.CalloutType.MenuLoot);
		this.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.FaceButtonEast, "Close", XUiC_GamepadCalloutWindow.CalloutType.MenuLoot);
		this.xui.calloutWindow.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuLoot, 0f);
	}

	public void CloseContainer()
	{
		if (this.te == null)
		{
			return;
		}
		GameManager instance = GameManager.Instance;
		if (LootContainer.lootList[this.te.lootListIndex] != null && LootContainer.lootList[this.te.lootListIndex].soundClose != null)
		{
			// The sound plays at the block centre, offset by half a unit on each axis. For an
			// entity-backed container (entityId not -1), it plays at that entity's position
			// instead, if the entity is found.
			Vector3 vector = this.te.ToWorldPos().ToVector3() + Vector3.one * 0.5f;
			if (this.te.entityId != -1 && GameManager.Instance.World != null)
			{
				Entity entity = GameManager.Instance.World.GetEntity(this.te.entityId);
				if (entity != null)
				{
					vector = entity.GetPosition();
				}
			}
			Audio.Manager.BroadcastPlayByLocalPlayer(vector, LootContainer.lootList[this.te.lootListIndex].soundClose);
		}
		// The position is read before SetTileEntityChest clears te, because the unlock call still
		// needs it.
		Vector3i vector3i = this.te.ToWorldPos();
		this.te.SetUserAccessing(false);
		this.te.SetModified();
		instance.TEUnlockServer(this.te.GetClrIdx(), vector3i, this.te.entityId);
		this.SetTileEntityChest(string.Empty, null);
		this.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuLoot);
		this.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuLoot);
		base.OnClose();
	}

	/// <summary>
	/// Returns Vector3i.zero when no container is bound.
	/// </summary>
	public Vector3i GetLootBlockPos()
	{
		if (this.te != null)
		{
			return this.te.ToWorldPos();
		}
		return Vector3i.zero;
	}

	private TileEntityLootContainer te;

	private string lootContainerName;

	private XUiC_LootContainer lootContainer;

	private XUiV_Panel panelTileEntityName;

	private XUiV_Label labelTileEntityName;

	private XUiV_Sprite spriteBorder;

	private XUiV_Sprite spriteBack;

	private XUiV_Sprite spriteBoxLine;

	private XUiV_Rect rectBack;

	private XUiV_Sprite spriteControllerHints;

	private XUiV_Label labelControllerHints;

	private XUiController SortButton;

	private bool readyToExit;

	private bool activateReleased;

	private UIUtils.InputStyle curInputStyle = UIUtils.InputStyle.Count;
}
