/// <summary>A window of the immediate-mode GUI that a GUIWindowManager shows, by its id.</summary>
public class GUIWindow
{
    public string Id;

    /// <summary>The menu's windows the window opens and closes.</summary>
    protected NGUIWindowManager nguiWindowManager;

    public GUIWindow()
    {
    }

    public GUIWindow(string _id, int _width, int _height, bool _bDrawBackground)
    {
        this.Id = _id;
        this.nguiWindowManager = UnityEngine.Object.FindObjectOfType<NGUIWindowManager>();
    }

    public virtual void OnOpen()
    {
    }

    public virtual void OnClose()
    {
    }
}
