/// <summary>The crafting screen of the inventory menu, its first screen.</summary>
public class GUIWindowCrafting : GUIWindow
{
    public static string ID = typeof(GUIWindowCrafting).Name;

    public GUIWindowCrafting() : base(ID)
    {
    }
}
