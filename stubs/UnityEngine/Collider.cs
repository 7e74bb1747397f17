// Stand-in for UnityEngine.Collider (engine physics): a shape on its object that the physics queries
// find by its bounds; a trigger tells the objects that come into it.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        /// <summary>The world box the collider takes; a plain collider is a point at its object.</summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }
    }
}
