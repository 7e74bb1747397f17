// Stand-in for UnityEngine.BoxCollider (engine physics): a box around its object that keeps its centre
// and size.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get { return WorldBox(center, size); }
        }
    }
}
