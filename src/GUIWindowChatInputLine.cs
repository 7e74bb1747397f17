/*
 * Keeps chat input active while this window is open. Opening shows the whole chat window, selects
 * its input, closes dd_window if it is open, and opens players_online when that window is
 * registered but closed. Pressing Cancel closes this window, and closing hides everything in the
 * chat window except its text.
 */
using UnityEngine;

public class GUIWindowChatInputLine : GUIWindow
{
    public static string ID = typeof(GUIWindowChatInputLine).Name;
    private int lineIndex;
    private string inputText;
    private NGuiWindowChat chatWindow;

    public GUIWindowChatInputLine(GameManager _gm) : base(ID, 0, 0, false)
    {
        // Looked up here, and again on opening while none was found.
        chatWindow = Object.FindObjectOfType(typeof(NGuiWindowChat)) as NGuiWindowChat;
    }

    /// <summary>
    /// Left empty so that nothing is drawn here, since the NGUI chat window handles all drawing.
    /// </summary>
    public override void OnGUI(bool _inputActive)
    {
    }

    public override void Update()
    {
        // When there is no player input yet, the Cancel check is skipped for that frame.
        if (playerUI.playerInput != null)
        {
            if (playerUI.playerInput.GUIActions.Cancel.WasPressed)
            {
                windowManager.Close(this);
            }
        }
    }

    public override void OnOpen()
    {
        // The chat window may come after this window was made; it is looked up again then.
        if (chatWindow == null)
        {
            chatWindow = Object.FindObjectOfType(typeof(NGuiWindowChat)) as NGuiWindowChat;
        }
        chatWindow.ShowAll();
        chatWindow.chatInput.isSelected = true;
        base.OnOpen();

        if (windowManager.IsWindowOpen("dd_window"))
        {
            windowManager.Close("dd_window");
        }

        if (windowManager.Contains("players_online"))
        {
            if (!windowManager.IsWindowOpen("players_online"))
            {
                windowManager.Open("players_online", false, false, true);
            }
        }
    }

    public override void OnClose()
    {
        chatWindow.HideAllButText();
        base.OnClose();
    }
}
