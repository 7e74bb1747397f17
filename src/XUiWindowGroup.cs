/// <summary>A window of the XUi, shown through the window manager, with the controller that runs it.</summary>
public class XUiWindowGroup : GUIWindow
{
    public XUiController Controller;
}
