// Stand-in for UnityEngine.Rigidbody (engine physics): keeps whether the body is simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }
}
