// Stand-in for UnityEngine.ControllerColliderHit (engine physics): what a character controller ran into.
namespace UnityEngine
{
    public class ControllerColliderHit
    {
        public Collider collider { get; set; }

        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public Vector3 moveDirection { get; set; }

        public GameObject gameObject
        {
            get { return this.collider == null ? null : this.collider.gameObject; }
        }
    }
}
