/*
 * Keeps the toolbelt window placed correctly and shown only when it should be. OnOpen caches the
 * local player and the window's starting local position, then places the window. HandleSplitScreen
 * shifts it sideways from that cached position in split screen when the player camera fills the
 * full height. Update reruns that placement at most every half second and hides the window while
 * the player is dead or riding a vehicle.
 */
using System;
using UnityEngine;

public class XUiC_ToolbeltWindow : XUiController {
    /// <summary>The toolbelt window's name (hidden, as the trigger window names it).</summary>
    public static string ID = A.US.ZZ(265285);

    private Vector3 originalPosition = Vector3.zero;
    private float splitScreenOffset = 0.05f;
    private EntityPlayer localPlayer;
    private DateTime lastUpdateTime;

    public override void Update(float _dt) {
        base.Update(_dt);
        if ((DateTime.Now - lastUpdateTime).TotalSeconds > 0.5) {
            lastUpdateTime = DateTime.Now;
            HandleSplitScreen();
        }
        ViewComponent.IsVisible = (localPlayer.AttachedToEntity == null || !(localPlayer.AttachedToEntity is EntityVehicle)) &&
                                  !localPlayer.IsDead();
    }

    public override void OnOpen() {
        base.OnOpen();
        if (localPlayer == null)
            localPlayer = xui.playerUI.entityPlayer;
        // Vector3.zero marks a position not yet captured, so later opens reuse the first layout
        // position rather than adding offsets on top of each other.
        if (originalPosition == Vector3.zero)
            originalPosition = ViewComponent.UiTransform.localPosition;
        HandleSplitScreen();
    }

    public void HandleSplitScreen() {
        if (!IsOpen)
            return;
        var offsetFactor = 0.0f;
        float optionsScreenBoundsValue = GamePrefs.GetFloat(EnumGamePrefs.OptionsScreenBoundsValue);
        if (LocalPlayerManager.isSplitScreen && xui.playerUI.camera.rect.height == 1.0)
            offsetFactor = splitScreenOffset;
        var screenSize = new Vector2(xui.playerUI.uiCamera.cachedCamera.pixelWidth,
            xui.playerUI.uiCamera.cachedCamera.pixelHeight);
        // For example, a 1920-pixel width with both scale factors at 1 and a bounds value of 1
        // gives 1920, so the 0.05 factor shifts the window by 96.
        float scaledWidth = screenSize.x * XUi.GetPixelRatioFactor() * XUi.SCALING_ADJUST * 1f / optionsScreenBoundsValue;
        var offset = scaledWidth * offsetFactor;
        ViewComponent.UiTransform.localPosition = new Vector3(originalPosition.x + offset, originalPosition.y, originalPosition.z);
    }
}
