// Stand-in for UnityEngine.CharacterController (engine physics): an upright capsule that moves its
// object and stops where it would run into another enabled collider.
namespace UnityEngine
{
    public class CharacterController : CapsuleCollider
    {
        /// <summary>Moves by _motion unless that overlaps another collider; the flags tell on which side it was stopped.</summary>
        public CollisionFlags Move(Vector3 _motion)
        {
            Bounds moved = bounds;
            moved.center += _motion;
            foreach (Collider other in Physics.Colliders())
            {
                if (other != this && Physics.Overlap(moved, other.bounds))
                {
                    return _motion.y > 0f ? CollisionFlags.Above : _motion.y < 0f ? CollisionFlags.Below : CollisionFlags.Sides;
                }
            }
            transform.position += _motion;
            return CollisionFlags.None;
        }
    }
}
