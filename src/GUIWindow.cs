/// <summary>A window that a GUIWindowManager opens and closes by its id.</summary>
public class GUIWindow
{
    public string Id;

    public GUIWindowManager windowManager;

    public bool isShowing;

    public GUIWindow(string _id)
    {
        this.Id = _id;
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
