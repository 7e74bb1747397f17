// The objects of the game's scenes, as the engine would load them.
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
}
