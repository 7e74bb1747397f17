// Stand-in for UnityEngine.SystemInfo (engine): what the graphics device supports; this headless
// device renders cubemaps as any desktop device does.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static bool supportsRenderToCubemap
        {
            get { return true; }
        }
    }
}
