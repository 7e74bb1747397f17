// Stand-in for UnityEngine.Screen (engine display): the size of the screen in pixels, which the
// display (or a caller playing it) sets.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1920;

        public static int height { get; set; } = 1080;

        public static bool fullScreen { get; set; } = true;
    }
}
