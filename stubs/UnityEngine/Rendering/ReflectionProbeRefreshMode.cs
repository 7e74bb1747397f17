// Stand-in for UnityEngine.Rendering.ReflectionProbeRefreshMode (engine rendering).
namespace UnityEngine.Rendering
{
    public enum ReflectionProbeRefreshMode
    {
        OnAwake,
        EveryFrame,
        ViaScripting
    }
}
