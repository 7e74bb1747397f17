/*
 * Hosts a powered ranged trap's window. In Init it finds a header, the ammo slot grid, the
 * targeting options and a camera window among its children. Setting TileEntity passes the entity
 * to the grid and the camera, and to the options only when its power item type is RangedTrap.
 * OnOpen opens each child, shows the backpack, hides the toolbelt, plays an open sound and
 * subscribes to the entity's Destroyed event, and OnClose reverses these steps. Update closes all
 * windows after a fresh press and release of Activate.
 */
using System;
using UnityEngine;

public class XUiC_PowerRangedTrapWindowGroup : XUiController
{
	public override void Init()
	{
		base.Init();
		XUiController childByType = base.GetChildByType<XUiC_WindowNonPagingHeader>();
		if (childByType != null)
		{
			this.headerWindow = (XUiC_WindowNonPagingHeader)childByType;
		}
		childByType = base.GetChildByType<XUiC_PowerRangedAmmoSlots>();
		if (childByType != null)
		{
			this.itemStackGridWindow = (XUiC_PowerRangedAmmoSlots)childByType;
			this.itemStackGridWindow.Owner = this;
		}
		childByType = base.GetChildByType<XUiC_PowerRangedTrapOptions>();
		if (childByType != null)
		{
			this.optionsWindow = (XUiC_PowerRangedTrapOptions)childByType;
			this.optionsWindow.Owner = this;
		}
		// The camera window is found by id and cast directly, unlike the other children, which are
		// found by type.
		childByType = base.GetChildById("WindowPowerRangedTrapCamera");
		if (childByType != null)
		{
			this.cameraWindow = (XUiC_CameraWindow)childByType;
			this.cameraWindow.Owner = this;
		}
	}

	public TileEntityPoweredRangedTrap TileEntity
	{
		get
		{
			return this.tileEntity;
		}
		set
		{
			this.tileEntity = value;
			// The grid and camera setters are called unconditionally, so Init must have found both
			// children.
			this.itemStackGridWindow.TileEntity = this.tileEntity;
			if (this.tileEntity.PowerItemType == PowerItem.PowerItemTypes.RangedTrap)
			{
				this.optionsWindow.TileEntity = this.tileEntity;
			}
			this.cameraWindow.TileEntity = this.tileEntity;
		}
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (base.windowGroup.isShowing)
		{
			// allowExit turns true only after Activate is seen released. A press that is still
			// held when the window opens therefore cannot close it; a later full press and release
			// is needed.
			if (!base.xui.playerUI.playerInput.PermanentActions.Activate.IsPressed)
			{
				this.allowExit = true;
			}
			if (this.allowExit)
			{
				if (base.xui.playerUI.playerInput.PermanentActions.Activate.IsPressed)
				{
					this.clickedWhileShowing = true;
				}
				if (base.xui.playerUI.playerInput.PermanentActions.Activate.WasReleased && this.clickedWhileShowing)
				{
					this.clickedWhileShowing = false;
					// Nothing closes while the window manager reports input as active.
					if (!base.xui.playerUI.windowManager.IsInputActive())
					{
						base.xui.playerUI.windowManager.CloseAllOpenWindows(null, false);
					}
				}
			}
		}
	}

	public override bool AlwaysUpdate()
	{
		return false;
	}

	public override bool OpenBackpackOnOpen()
	{
		return true;
	}

	public override void OnOpen()
	{
		base.OnOpen();
		if (this.ViewComponent != null && !this.ViewComponent.IsVisible)
		{
			this.ViewComponent.OnOpen();
			this.ViewComponent.IsVisible = true;
		}
		if (this.headerWindow != null)
		{
			string localizedBlockName = string.Empty;
			global::World world = GameManager.Instance.World;
			// The header shows the localized name of the block at the entity's local chunk
			// position.
			BlockValue blockValue = this.tileEntity.GetChunk().GetBlock(this.tileEntity.localChunkPos);
			Block block = Block.list[blockValue.type];
			localizedBlockName = block.GetLocalizedBlockName();
			this.headerWindow.SetHeader(localizedBlockName);
		}
		base.xui.RecenterWindowGroup(this.windowGroup);
		// Children are opened one by one after the group has been recentered.
		for (int i = 0; i < this.children.Count; i++)
		{
			this.children[i].OnOpen();
		}
		if (this.OpenBackpackOnOpen() && GameManager.Instance != null && !base.xui.playerUI.windowManager.IsWindowOpen(XUiC_BackpackWindow.ID))
		{
			base.xui.playerUI.windowManager.Open(XUiC_BackpackWindow.ID, false, false, true);
		}
		if (base.xui.playerUI.windowManager.IsWindowOpen(XUiC_ToolbeltWindow.ID))
		{
			base.xui.playerUI.windowManager.Close(XUiC_ToolbeltWindow.ID);
		}
		// When the entity has ShowTargeting off, the options window is hidden.
		if (!this.TileEntity.ShowTargeting)
		{
			this.optionsWindow.ViewComponent.IsVisible = false;
		}
		// Adding 0.5 on each axis moves the sound from the block's corner to its center: block
		// (10,2,-4) plays at (10.5,2.5,-3.5).
		Vector3 position = this.TileEntity.ToWorldPos().ToVector3() + Vector3.one * 0.5f;
		Audio.Manager.BroadcastPlayByLocalPlayer(position, "Entity/machine_trap_open");
		this.IsDirty = true;
		this.TileEntity.Destroyed += this.TileEntity_Destroyed;
	}

	public override void OnClose()
	{
		base.OnClose();
		this.allowExit = false;
		this.clickedWhileShowing = false;
		if (base.xui.playerUI.windowManager.Contains(XUiC_ToolbeltWindow.ID) && !base.xui.playerUI.windowManager.IsWindowOpen(XUiC_ToolbeltWindow.ID))
		{
			base.xui.playerUI.windowManager.Open(XUiC_ToolbeltWindow.ID, false, false, true);
		}
		Vector3 position = this.TileEntity.ToWorldPos().ToVector3() + Vector3.one * 0.5f;
		// The close sound is skipped while the camera window is opening maximized.
		if (!XUiC_CameraWindow.isOpeningMaximizedWindow)
		{
			Audio.Manager.BroadcastPlayByLocalPlayer(position, "Entity/machine_trap_close");
		}
		// This removes the Destroyed subscription that OnOpen added, so one open adds one handler
		// and one close removes it.
		this.TileEntity.Destroyed -= this.TileEntity_Destroyed;
	}

	private void TileEntity_Destroyed(TileEntity _te)
	{
		// If the destroyed entity is the one shown, this window and the container window close;
		// any other entity just has this handler removed.
		if (this.TileEntity == _te)
		{
			if (GameManager.Instance != null)
			{
				base.xui.playerUI.windowManager.Close(XUiC_PowerRangedTrapWindowGroup.ID);
				base.xui.playerUI.windowManager.Close(XUiC_ContainerWindow.ID);
			}
		}
		else
		{
			_te.Destroyed -= this.TileEntity_Destroyed;
		}
	}

	public static string ID = "WindowPowerRangedTrap";

	private XUiC_WindowNonPagingHeader headerWindow;

	private XUiC_PowerRangedTrapOptions optionsWindow;

	private XUiC_PowerRangedAmmoSlots itemStackGridWindow;

	private XUiC_CameraWindow cameraWindow;

	private bool clickedWhileShowing;

	private bool allowExit;

	private TileEntityPoweredRangedTrap tileEntity;
}
