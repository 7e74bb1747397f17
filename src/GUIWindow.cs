/// <summary>A window of the immediate-mode GUI that a GUIWindowManager shows.</summary>
public class GUIWindow
{
}
