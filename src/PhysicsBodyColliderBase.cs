using UnityEngine;

/// <summary>
/// A model's node bound to its collider configuration; subclasses switch the node's collider
/// between the modes.
/// </summary>
public abstract class PhysicsBodyColliderBase : IBodyColliderInstance
{
    private Transform m_transform;
    private PhysicsBodyColliderConfiguration m_config;

    protected PhysicsBodyColliderBase(Transform _transform, PhysicsBodyColliderConfiguration _config)
    {
        m_transform = _transform;
        m_config = _config;
    }

    public Transform Transform { get { return m_transform; } }

    public PhysicsBodyColliderConfiguration Config { get { return m_config; } }

    public abstract EnumColliderMode ColliderMode { set; }

    /// <summary>The node's rigid body, if it has one, is simulated only while enabled.</summary>
    protected void enableRigidBody(bool _enable)
    {
        Rigidbody body = m_transform.GetComponent<Rigidbody>();
        if (body != null)
        {
            body.isKinematic = !_enable;
        }
    }
}
