/// <summary>A window (of the immediate-mode GUI, or a window group of the XUi) that a GUIWindowManager opens and closes by its id.</summary>
public class GUIWindow
{
    public string Id;

    public GUIWindowManager windowManager;

    public bool isShowing;

    /// <summary>The menu's windows the window opens and closes.</summary>
    protected NGUIWindowManager nguiWindowManager;

    public GUIWindow()
    {
    }

    public GUIWindow(string _id)
    {
        this.Id = _id;
    }

    public GUIWindow(string _id, int _width, int _height, bool _bDrawBackground) : this(_id)
    {
        this.nguiWindowManager = UnityEngine.Object.FindObjectOfType<NGUIWindowManager>();
    }

    public virtual void OnOpen()
    {
        this.isShowing = true;
    }

    public virtual void OnClose()
    {
        this.isShowing = false;
    }
}
