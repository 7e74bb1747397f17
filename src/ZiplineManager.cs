/// <summary>
/// The keys that ride and zoom on a zipline.
/// </summary>
public static class ZiplineManager
{
    public static string cmdKey = "~";
    public static string zoomKey = "~";
}
