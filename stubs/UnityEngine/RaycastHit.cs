// Stand-in for UnityEngine.RaycastHit (engine physics): what a ray or sweep hit and how far along.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; set; }

        public float distance { get; set; }

        public Vector3 point { get; set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }
}
