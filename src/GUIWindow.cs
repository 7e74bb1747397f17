using UnityEngine;

/// <summary>
/// A window that the window manager opens and closes by its id: a window group of the XUi, an immediate-mode window of a size
/// centred on the screen, or one that shows an NGUI window. The manager hands it the NGUI window
/// manager and the player UI when it is added, updates it each frame and lays it out while open.
/// </summary>
public class GUIWindow
{
    public string Id;

    public GUIWindowManager windowManager;

    /// <summary>The menu's windows the window opens and closes.</summary>
    public NGUIWindowManager nguiWindowManager;

    public LocalPlayerUI playerUI;

    public Rect windowRect;

    public bool bDrawBackground;

    public bool isShowing;

    public GUIWindow(string _id)
    {
        this.Id = _id;
    }

    public GUIWindow(string _id, int _w, int _h, bool _bDrawBackground) : this(_id, new Rect((Screen.width - _w) / 2, (Screen.height - _h) / 2, _w, _h), _bDrawBackground)
    {
    }

    public GUIWindow(string _id, Rect _rect) : this(_id, _rect, false)
    {
    }

    public GUIWindow(string _id, Rect _rect, bool _bDrawBackground)
    {
        this.Id = _id;
        this.windowRect = _rect;
        this.bDrawBackground = _bDrawBackground;
    }

    public virtual void OnOpen()
    {
        this.isShowing = true;
    }

    public virtual void OnClose()
    {
        this.isShowing = false;
    }

    /// <summary>Lays the window out; its background first when it has one.</summary>
    public virtual void OnGUI(bool _inputActive)
    {
        if (this.bDrawBackground)
        {
            GUI.Box(this.windowRect, string.Empty);
        }
    }

    public virtual void Update()
    {
    }

    public bool GUILayoutButton(string _text, GUILayoutOption[] _options)
    {
        return GUILayout.Button(_text, _options);
    }
}
