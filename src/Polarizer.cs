/// <summary>
/// The camera's debug views: the normal image, or the albedo (surface colour) alone.
/// </summary>
public static class Polarizer
{
    public enum ViewEnums
    {
        Normal,
        Albedo
    }

    private static ViewEnums debugView = ViewEnums.Normal;

    public static ViewEnums GetDebugView()
    {
        return debugView;
    }

    public static void SetDebugView(ViewEnums _view)
    {
        debugView = _view;
    }
}
