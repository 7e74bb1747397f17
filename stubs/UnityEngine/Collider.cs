// Stand-in for UnityEngine.Collider (engine physics): a shape on its object that physics queries
// answer against while it is enabled, by its world bounds; a trigger tells the objects that come into it.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        /// <summary>The box around the shape in world space.</summary>
        public abstract Bounds bounds { get; }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        protected Bounds WorldBox(Vector3 _center, Vector3 _size)
        {
            return new Bounds(transform.TransformPoint(_center), Vector3.Scale(_size, transform.lossyScale));
        }
    }
}
