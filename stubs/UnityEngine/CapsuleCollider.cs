// Stand-in for UnityEngine.CapsuleCollider (engine physics): an upright capsule that keeps its centre,
// radius and height.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        public override Bounds bounds
        {
            get { return WorldBox(center, new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius)); }
        }
    }
}
