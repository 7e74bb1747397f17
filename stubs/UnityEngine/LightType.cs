// Stand-in for UnityEngine.LightType (engine rendering).
namespace UnityEngine
{
    public enum LightType
    {
        Spot,
        Directional,
        Point,
        Area
    }
}
