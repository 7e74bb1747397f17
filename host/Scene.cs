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
    /// shows at first) and the chat window; the menu music; and the UI root, with its UI camera,
    /// the XUi the player's windows hang from, the root of dragged items and the info popup; and the
    /// item icon atlas that the mods' icons join.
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
        mainMenu.transform.Find(EnumNGUIWindow.Character.ToString()).gameObject.AddComponent<NGuiWdwCharacter>();
        Child(mainMenu.transform.Find(EnumNGUIWindow.LootContainer.ToString()), "Grid").AddComponent<NGuiInvGridLootContainer>();
        Transform timer = mainMenu.transform.Find(EnumNGUIWindow.Timer.ToString());
        Child(timer, "ProgressBarFgLoot").AddComponent<UISprite>();
        Child(timer, "Name").AddComponent<UILabel>();
        Child(timer, "NumberTime").AddComponent<UILabel>();
        GameObject chat = Child(mainMenu.transform, "Chat");
        GameObject chatInput = Child(chat.transform, "Input");
        chatInput.AddComponent<UIInput>();
        chatInput.SetActive(false);
        chat.AddComponent<NGuiWindowChat>();
        mainMenu.AddComponent<NGUIWindowManager>();
        mainMenu.AddComponent<GUIWindowManager>();
        mainMenu.AddComponent<MainMenuMono>();
        new GameObject("BackgroundMusic").AddComponent<BackgroundMusicMono>().backgroundMusicClip = new AudioClip { name = "BackgroundMusic" };
        GameObject uiRoot = new GameObject("UIRoot");
        new GameObject("XUi").AddComponent<XUi>().transform.SetParent(uiRoot.transform);
        uiRoot.AddComponent<UIRoot>();
        uiRoot.AddComponent<Camera>();
        uiRoot.AddComponent<UICamera>();
        GameObject dragAndDrop = Child(uiRoot.transform, "DragAndDropRoot");
        dragAndDrop.SetActive(false);
        dragAndDrop.AddComponent<NGuiDragAndDropItemRoot>().UIRootTransform = uiRoot.transform;
        dragAndDrop.SetActive(true);
        Child(uiRoot.transform, "InfoPopup").AddComponent<NGuiWdwInfoPopup>();
        uiRoot.AddComponent<LocalPlayerUI>();
        uiRoot.AddComponent<LocalPlayerCamera>();
        new GameObject("ItemIconAtlas").AddComponent<DynamicUIAtlas>();
    }

    private static GameObject Child(Transform _parent, string _name)
    {
        GameObject child = new GameObject(_name);
        child.transform.SetParent(_parent, false);
        return child;
    }
}
