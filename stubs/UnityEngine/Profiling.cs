// Stand-in for the engine's UnityEngine.Profiling namespace: the game's files import it and call none
// of its members.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
    }
}
