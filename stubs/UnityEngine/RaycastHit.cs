// Stand-in for UnityEngine.RaycastHit (engine physics): where a ray met a collider.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public float distance { get; set; }

        public Vector3 normal { get; set; }

        public Collider collider { get; set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }
}
