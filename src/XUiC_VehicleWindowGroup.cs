/*
 * Runs the vehicle inventory window group. Assigning CurrentVehicleEntity pushes one vehicle into
 * the shared xui state, the stats panel, the frame preview and the part grid, and loads the
 * container slots from the vehicle's bag. Init must run first so those child controllers exist.
 * Update closes every window on a fresh press and release of Activate, and closes this group once
 * the vehicle has attached entities. OnOpen and OnClose toggle the vehicle's interacting flag and
 * hide, then reopen, the clubPopup window.
 */
using System;
using UnityEngine;

public class XUiC_VehicleWindowGroup : XUiController
{
	public static string ID = "windowVehicle";

	private XUiC_VehicleFrameWindow frameWindow;

	private XUiC_VehicleContainer container;

	private XUiC_VehicleStats vehicleStats;

	private XUiC_VehiclePartStackGrid partGrid;

	private XUiV_Label nameLabel;

	private XUiC_WindowNonPagingHeader nonPagingHeader;

	public EntityVehicle CurrentVehicleEntity
	{
		get
		{
			return this.currentVehicle;
		}
		set
		{
			// Uses the children found in Init; a null value throws at value.GetVehicle().
			this.xui.vehicle = value;
			this.currentVehicle = value;
			this.vehicleStats.Vehicle = value;
			this.frameWindow.Vehicle = value;
			this.partGrid.StorageContainer = this.container;
			this.partGrid.CurrentVehicle = value.GetVehicle();
			this.partGrid.SetParts(value.GetVehicle().GetParts().ToArray());
			this.container.SetSlots(value.bag.GetSlots());
		}
	}

	public override void Init()
	{
		base.Init();
		this.frameWindow = base.GetChildByType<XUiC_VehicleFrameWindow>();
		this.container = base.GetChildByType<XUiC_VehicleContainer>();
		this.vehicleStats = base.GetChildByType<XUiC_VehicleStats>();
		this.partGrid = base.GetChildByType<XUiC_VehiclePartStackGrid>();
		this.nonPagingHeader = base.GetChildByType<XUiC_WindowNonPagingHeader>();
		// Lets the part grid use the frame window as its preview.
		this.partGrid.previewWindow = this.frameWindow;
		this.headerText = Localization.Get("xuiVehicle", string.Empty);
	}

	public override void Update(float _dt)
	{
		if (this.windowGroup.isShowing)
		{
			// A press is counted only after Activate has been seen released since opening, so a
			// press still held when the window opened cannot close it.
			if (!this.xui.playerUI.playerInput.PermanentActions.Activate.IsPressed)
			{
				this.activateReleasedSinceOpen = true;
			}
			if (this.activateReleasedSinceOpen)
			{
				if (this.xui.playerUI.playerInput.PermanentActions.Activate.IsPressed)
				{
					this.activatePressed = true;
				}
				if (this.xui.playerUI.playerInput.PermanentActions.Activate.WasReleased && this.activatePressed)
				{
					this.activatePressed = false;
					// While the window manager reports input active, the release is consumed
					// without closing anything.
					if (!this.xui.playerUI.windowManager.IsInputActive())
					{
						this.xui.playerUI.windowManager.CloseAllOpenWindows(null);
					}
				}
			}
		}
		// Any attached entity closes this window every frame until it is gone.
		if (this.currentVehicle != null && this.currentVehicle.AttachedEntities != null)
		{
			this.xui.playerUI.windowManager.Close(XUiC_VehicleWindowGroup.ID);
		}
		base.Update(_dt);
	}

	public override bool OpenBackpackOnOpen()
	{
		return true;
	}

	public override void OnOpen()
	{
		base.OnOpen();
		GUIWindowManager windowManager = this.xui.playerUI.windowManager;
		if (this.nonPagingHeader != null)
		{
			this.nonPagingHeader.SetHeader(this.headerText);
		}
		if (windowManager.IsWindowOpen("clubPopup"))
		{
			windowManager.Close("clubPopup");
		}
		// The interacting flag is only set when nothing is attached, matching the check in
		// OnClose.
		if (this.CurrentVehicleEntity.AttachedEntities == null)
		{
			this.CurrentVehicleEntity.SetIsInteracting(true, GameManager.Instance.World.GetLocalPlayer());
		}
	}

	public override void OnClose()
	{
		base.OnClose();
		this.activateReleasedSinceOpen = false;
		this.activatePressed = false;
		GUIWindowManager windowManager = this.xui.playerUI.windowManager;
		if (this.CurrentVehicleEntity.AttachedEntities == null)
		{
			this.CurrentVehicleEntity.SetIsInteracting(false, null);
		}
		// Clears the shared vehicle reference set by the CurrentVehicleEntity setter.
		this.xui.vehicle = null;
		// Reopens the clubPopup closed by OnOpen, if it is registered and not already showing.
		if (windowManager.Contains("clubPopup") && !windowManager.IsWindowOpen("clubPopup"))
		{
			windowManager.Open("clubPopup", false, false, true);
		}
	}

	internal void RefreshVehicleBindings()
	{
		this.frameWindow.RefreshBindings(false);
		this.vehicleStats.RefreshBindings(false);
	}

	private string headerText;

	private EntityVehicle currentVehicle;

	private bool activatePressed;

	private bool activateReleasedSinceOpen;
}
