// Stand-in for UnityEngine.Cursor and CursorLockMode (engine): the mouse cursor's visibility and lock,
// kept as set.
namespace UnityEngine
{
    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;

        public static CursorLockMode lockState { get; set; }
    }
}
