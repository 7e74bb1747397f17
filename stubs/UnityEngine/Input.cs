// Stand-in for UnityEngine.Input (engine input): the pointer's position in screen pixels, which the
// input (or a caller playing it) sets.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
    }
}
