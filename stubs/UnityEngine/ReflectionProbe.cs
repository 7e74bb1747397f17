// Stand-in for UnityEngine.ReflectionProbe (engine rendering): keeps its settings and counts the
// renders asked of it; each render gets the next id.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class ReflectionProbe : Behaviour
    {
        private static int nextRenderId;

        public ReflectionProbeRefreshMode refreshMode { get; set; }

        public ReflectionProbeTimeSlicingMode timeSlicingMode { get; set; }

        public float farClipPlane { get; set; } = 1000f;

        public float shadowDistance { get; set; } = 100f;

        public int cullingMask { get; set; } = -1;

        public int RenderCount { get; private set; }

        public int RenderProbe()
        {
            this.RenderCount++;
            return ++nextRenderId;
        }
    }
}
