// The objects of the game's scenes, as the engine would load them.
using System;
using UnityEngine;

public static class Scene
{
    /// <summary>The dedicated server's scene: the game manager, and the main-menu object.</summary>
    public static void LayOutDedicated()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject mainMenu = new GameObject("MainMenu");
        mainMenu.AddComponent<MainMenuMonoDedi>();
        mainMenu.AddComponent<MainMenuMono>();
    }

    /// <summary>
    /// The client's scene: the game manager; the main-menu object with its window managers and
    /// menu windows (each a child named after its EnumNGUIWindow value; only the version label
    /// shows at first); and the UI root, with its UI camera and the XUi the player's windows hang
    /// from.
    /// </summary>
    public static void LayOutClient()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject mainMenu = new GameObject("MainMenu");
        foreach (EnumNGUIWindow window in Enum.GetValues(typeof(EnumNGUIWindow)))
        {
            GameObject child = new GameObject(window.ToString());
            child.transform.SetParent(mainMenu.transform);
            child.AddComponent<UILabel>();
            child.SetActive(window == EnumNGUIWindow.Version);
        }
        mainMenu.transform.Find(EnumNGUIWindow.AccountSteam.ToString()).gameObject.AddComponent<NGuiWdwAccountSteam>();
        mainMenu.transform.Find(EnumNGUIWindow.OptionsPlayer.ToString()).gameObject.AddComponent<NGuiWdwOptionsPlayer>();
        mainMenu.AddComponent<NGUIWindowManager>();
        mainMenu.AddComponent<GUIWindowManager>();
        mainMenu.AddComponent<MainMenuMono>();
        GameObject uiRoot = new GameObject("UIRoot");
        new GameObject("XUi").AddComponent<XUi>().transform.SetParent(uiRoot.transform);
        uiRoot.AddComponent<Camera>();
        uiRoot.AddComponent<UICamera>();
        uiRoot.AddComponent<LocalPlayerUI>();
    }
}
