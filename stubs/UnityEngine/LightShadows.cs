// Stand-in for UnityEngine.LightShadows (engine rendering).
namespace UnityEngine
{
    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }
}
