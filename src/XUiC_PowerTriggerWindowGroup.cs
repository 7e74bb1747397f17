/*
 * Runs the window group for a powered trigger block. Init finds the header, options and camera
 * children. The TileEntity setter hands one tile entity to both the options and camera children.
 * OnOpen shows the view, opens the children and the other named windows, plays a sound at the
 * block and subscribes to the tile entity's Destroyed event, and OnClose undoes the window changes
 * and that subscription. While the group shows, Update lets a fresh Activate press and release
 * close every open window.
 */
using UnityEngine;

public class XUiC_PowerTriggerWindowGroup : XUiController
{
    public static string ID = A.US.ZZ(280541);

    private XUiC_WindowNonPagingHeader windowHeader;

    private XUiC_PowerTriggerOptions powerTriggerOptions;

    private XUiC_CameraWindow cameraWindow;

    /// <summary>
    /// Set by an Activate press once closing is allowed; the release after that press closes the
    /// windows.
    /// </summary>
    private bool bClosingInputActivated;

    /// <summary>
    /// Stays false until Activate is seen not held while the group shows, so a press that opened
    /// the window and is still held cannot close it.
    /// </summary>
    private bool bClosingAllowed;

    private TileEntityPoweredTrigger te;

    public override void Init()
    {
        base.Init();
        XUiController childByType = GetChildByType<XUiC_WindowNonPagingHeader>();
        if (childByType != null)
        {
            windowHeader = (XUiC_WindowNonPagingHeader)childByType;
        }
        childByType = GetChildByType<XUiC_PowerTriggerOptions>();
        if (childByType != null)
        {
            powerTriggerOptions = (XUiC_PowerTriggerOptions)childByType;
            powerTriggerOptions.Owner = this;
        }
        childByType = GetChildByType<XUiC_CameraWindow>();
        if (childByType != null)
        {
            cameraWindow = (XUiC_CameraWindow)childByType;
        }
    }

    /// <summary>
    /// Setting this forwards the same tile entity to the options and camera children; OnOpen and
    /// OnClose read its position, so it must be set before the group opens.
    /// </summary>
    public TileEntityPoweredTrigger TileEntity
    {
        get
        {
            return te;
        }
        set
        {
            te = value;
            powerTriggerOptions.TileEntity = te;
            cameraWindow.TileEntity = te;
        }
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
        // Example: opened with Activate still held, closing stays off; the first frame after
        // release sets bClosingAllowed, the next press sets bClosingInputActivated, and its
        // release closes every open window unless a text input is active.
        if (windowGroup.isShowing)
        {
            if (!xui.playerUI.playerInput.PermanentActions.Activate.IsPressed)
            {
                bClosingAllowed = true;
            }
            if (bClosingAllowed)
            {
                if (xui.playerUI.playerInput.PermanentActions.Activate.IsPressed)
                {
                    bClosingInputActivated = true;
                }
                if (xui.playerUI.playerInput.PermanentActions.Activate.WasReleased && bClosingInputActivated)
                {
                    bClosingInputActivated = false;
                    if (!xui.playerUI.windowManager.IsInputActive())
                    {
                        xui.playerUI.windowManager.CloseAllOpenWindows(null);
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
        if (ViewComponent != null)
        {
            if (!ViewComponent.IsVisible)
            {
                ViewComponent.OnOpen();
                ViewComponent.IsVisible = true;
            }
        }
        if (windowHeader != null)
        {
            string text = string.Empty;
            text = Localization.Get(A.US.ZZ(282095), string.Empty);
            windowHeader.SetHeader(text);
        }
        xui.RecenterWindowGroup(windowGroup);
        for (int i = 0; i < children.Count; i++)
        {
            children[i].OnOpen();
        }
        // OpenBackpackOnOpen returns true here, so the other named window is opened whenever it is
        // not already open.
        if (OpenBackpackOnOpen() && GameManager.Instance != null && !xui.playerUI.windowManager.IsWindowOpen(A.US.ZZ(266098)))
        {
            xui.playerUI.windowManager.Open(A.US.ZZ(266098), false, false, true);
        }
        // This window is kept closed while the group is open, and OnClose opens it again if the
        // window manager still contains it.
        if (xui.playerUI.windowManager.IsWindowOpen(A.US.ZZ(265285)))
        {
            xui.playerUI.windowManager.Close(A.US.ZZ(265285));
        }
        // The sound plays at the block's centre, so a block at (10, 20, 30) gives (10.5, 20.5,
        // 30.5).
        Vector3 position = TileEntity.ToWorldPos().ToVector3() + Vector3.one * 0.5f;
        Audio.Manager.BroadcastPlayByLocalPlayer(position, A.US.ZZ(281029));
        IsDirty = true;
        TileEntity.Destroyed += HandleTileEntityDestroyed;
    }

    public override void OnClose()
    {
        base.OnClose();
        // Both closing flags reset so the next opening again waits for Activate to be released
        // first.
        bClosingAllowed = false;
        bClosingInputActivated = false;
        if (xui.playerUI.windowManager.Contains(A.US.ZZ(265285)) && !xui.playerUI.windowManager.IsWindowOpen(A.US.ZZ(265285)))
        {
            xui.playerUI.windowManager.Open(A.US.ZZ(265285), false, false, true);
        }
        Vector3 position = TileEntity.ToWorldPos().ToVector3() + Vector3.one * 0.5f;
        // The closing sound is skipped while the camera window's static isOpeningMaximizedWindow
        // flag is set.
        if (!XUiC_CameraWindow.isOpeningMaximizedWindow)
        {
            Audio.Manager.BroadcastPlayByLocalPlayer(position, A.US.ZZ(281054));
        }
        TileEntity.Destroyed -= HandleTileEntityDestroyed;
    }

    /// <summary>
    /// When the shown tile entity is destroyed, this group's own window (the same name as ID) and
    /// one more are closed; a Destroyed event from any other tile entity only detaches this handler
    /// from that sender.
    /// </summary>
    private void HandleTileEntityDestroyed(TileEntity _te)
    {
        if (TileEntity == _te)
        {
            if (GameManager.Instance != null)
            {
                xui.playerUI.windowManager.Close(A.US.ZZ(280541));
                xui.playerUI.windowManager.Close(A.US.ZZ(266551));
            }
        }
        else
        {
            _te.Destroyed -= HandleTileEntityDestroyed;
        }
    }
}
