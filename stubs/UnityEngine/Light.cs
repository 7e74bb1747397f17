// Stand-in for UnityEngine.Light (engine rendering): keeps its type, range, intensity and shadow setting.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;

        public float range { get; set; } = 10f;

        public float intensity { get; set; } = 1f;

        public LightShadows shadows { get; set; }
    }
}
