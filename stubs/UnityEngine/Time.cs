// Stand-in for UnityEngine.Time (engine clock): follows real time, advanced by the frame loop.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static float m_time;
        private static float m_unscaledTime;

        public static float time
        {
            get { return m_time; }
        }

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }

        internal static void BeginFrame()
        {
            float now = realtimeSinceStartup;
            unscaledDeltaTime = now - m_unscaledTime;
            // deltaTime is not capped here, unlike Unity, which limits it to Time.maximumDeltaTime
            // (a third of a second by default).
            deltaTime = unscaledDeltaTime * timeScale;
            m_unscaledTime = now;
            m_time += deltaTime;
        }

        internal static void EndFrame()
        {
            frameCount++;
        }
    }
}
