// Stand-in for UnityEngine.AudioRolloffMode (engine audio): how a sound fades with distance.
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }
}
