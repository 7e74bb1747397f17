// Stand-in for UnityEngine.CollisionFlags (engine physics): where a character controller was stopped.
namespace UnityEngine
{
    [System.Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }
}
