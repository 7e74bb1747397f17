using UnityEngine;

/// <summary>
/// The NGUI windows: each a child object named after its EnumNGUIWindow value, shown while open. It
/// knows the loot container's grid and the tooltip the windows share.
/// </summary>
public class NGUIWindowManager : MonoBehaviour
{
    public NGuiToolTip tooltip;

    protected void Awake()
    {
        this.tooltip = this.GetComponentInChildren<NGuiToolTip>(true) ?? this.gameObject.AddComponent<NGuiToolTip>();
    }

    public Transform GetWindow(EnumNGUIWindow _window)
    {
        return this.transform.Find(_window.ToString());
    }

    /// <summary>Shows the window and returns it.</summary>
    public Transform Open(EnumNGUIWindow _window)
    {
        Transform window = this.GetWindow(_window);
        window.gameObject.SetActive(true);
        return window;
    }

    public void Close(EnumNGUIWindow _window)
    {
        this.GetWindow(_window).gameObject.SetActive(false);
    }

    public bool IsShowing(EnumNGUIWindow _window)
    {
        return this.GetWindow(_window).gameObject.activeSelf;
    }

    /// <summary>The loot container window's grid, or null when that window has none.</summary>
    public Transform NGuiInvGridLootContainer
    {
        get
        {
            Transform window = this.GetWindow(EnumNGUIWindow.LootContainer);
            NGuiInvGridLootContainer grid = window == null ? null : window.GetComponentInChildren<NGuiInvGridLootContainer>(true);
            return grid == null ? null : grid.transform;
        }
    }
}
