// Stand-in for UnityEngine.RenderSettings (engine rendering): the scene's render settings that are set.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static int reflectionBounces { get; set; } = 1;
    }
}
