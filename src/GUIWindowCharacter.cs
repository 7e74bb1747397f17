/*
 * Opens the character screen, refreshing its preview on every open, and opens the bag with
 * OpenBag(true), each with a sound; closing runs the base handler and then closes the screen and
 * the bag.
 */
using UnityEngine;

public class GUIWindowCharacter : GUIWindow
{
    public static string ID = typeof(GUIWindowCharacter).Name;
    private GameManager gameManager;

    public GUIWindowCharacter(GameManager _gameManager) : base(ID, 0, 0, false)
    {
        gameManager = _gameManager;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        Audio.Manager.BroadcastPlay("LevelUpOpen");       
        // The screen's transform is returned by Open, and the NGuiWdwCharacter component is taken
        // from it.
        var nguiWdwCharacter = nguiWindowManager.Open(EnumNGUIWindow.Character).GetComponent<NGuiWdwCharacter>();
        nguiWdwCharacter.UpdatePreview();

        windowManager.OpenBag(true);
    }

    public override void OnClose()
    {
        base.OnClose();
        Audio.Manager.BroadcastPlay("LevelUpClose");
        nguiWindowManager.Close(EnumNGUIWindow.Character);
        windowManager.CloseBag();
    }
}
