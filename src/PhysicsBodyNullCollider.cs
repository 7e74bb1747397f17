/*
 * Wraps a transform with no recognized collider shape; assigning its collider mode does nothing.
 */
using UnityEngine;

public class PhysicsBodyNullCollider : PhysicsBodyColliderBase
{
    public PhysicsBodyNullCollider(Transform _transform, PhysicsBodyColliderConfiguration _config)
        : base(_transform, _config)
    { }

    public override EnumColliderMode ColliderMode
    {
        set { }
    }
}
