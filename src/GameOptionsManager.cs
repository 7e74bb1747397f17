using UnityEngine;

/// <summary>Applies the player's options to the UI.</summary>
public static class GameOptionsManager
{
    /// <summary>The HUD menu's panels take the UI's background opacity.</summary>
    public static void SetHUDMenuSettings(NGUIWindowManager _nguiWindowManager)
    {
        Transform menu = _nguiWindowManager.GetWindow(EnumNGUIWindow.InventoryMenu);
        LocalPlayerUI ui = LocalPlayerUI.GetUIForPrimaryPlayer();
        if (menu == null || ui == null)
        {
            return;
        }
        foreach (UIPanel panel in menu.GetComponentsInChildren<UIPanel>(true))
        {
            panel.alpha = ui.xui.BackgroundGlobalOpacity;
        }
    }
}
