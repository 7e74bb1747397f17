// Stand-in for UnityEngine.SphereCollider (engine physics): a sphere that keeps its centre and radius.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public override Bounds bounds
        {
            get { return WorldBox(center, Vector3.one * (2f * radius)); }
        }
    }
}
