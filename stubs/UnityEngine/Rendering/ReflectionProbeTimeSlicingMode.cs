// Stand-in for UnityEngine.Rendering.ReflectionProbeTimeSlicingMode (engine rendering).
namespace UnityEngine.Rendering
{
    public enum ReflectionProbeTimeSlicingMode
    {
        AllFacesAtOnce,
        IndividualFaces,
        NoTimeSlicing
    }
}
