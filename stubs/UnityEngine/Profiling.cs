// Stand-in for UnityEngine.Profiling.Profiler (engine profiler): samples are counted, nothing is measured.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static int openSamples { get; private set; }

        public static void BeginSample(string _name)
        {
            openSamples++;
        }

        public static void EndSample()
        {
            openSamples--;
        }
    }
}
