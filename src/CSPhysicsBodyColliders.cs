/*
 * Wraps Unity sphere, capsule and box colliders so that one mode value switches each of them
 * between off, ordinary collision and ragdoll shape. Each constructor records the collider's
 * center, dimensions and layer once. Every later mode change derives new dimensions from those
 * recorded values and the shared configuration, so repeated switches never compound. The Collision
 * and Radgdoll cases each test their own bit in the configuration's enabled flags and disable the
 * collider when that bit is clear. The rigid body is toggled through the base class and is
 * switched on only in the Radgdoll case with its flag set.
 */
using UnityEngine;

/// <summary>
/// Sphere version: only the x component of each scale vector is read, since a sphere has a single
/// radius.
/// </summary>
public class PhysicsBodySphereCollider : PhysicsBodyColliderBase
{
    /// <summary>
    /// Baseline for every mode: scales and offsets are always applied to these recorded values,
    /// never to the collider's current ones. With radius 0.5 and CollisionScale.x 2, the radius is
    /// 1 however many times Collision is set.
    /// </summary>
    private Vector3 m_origCenter;
    private float m_origRadius;
    private SphereCollider m_collider;
    private int m_origLayer;
    /// <summary>
    /// _collider must be non-null, because its transform is read for the base call before any field
    /// is set.
    /// </summary>
    public PhysicsBodySphereCollider(SphereCollider _collider, PhysicsBodyColliderConfiguration _config) 
        : base(_collider.transform, _config)
    {
        m_origCenter = _collider.center;
        m_origRadius = _collider.radius;
        m_collider = _collider;
        m_origLayer = _collider.gameObject.layer;
    }

    /// <summary>
    /// Only a setter is defined here. The switch has no default branch, so any value outside the
    /// three handled cases leaves the collider untouched.
    /// </summary>
    public override EnumColliderMode ColliderMode
    {
        set
        {
            // A destroyed Unity collider also compares equal to null, so setting a mode after
            // destruction does nothing, and the rigid body is left alone as well.
            if (m_collider == null)
                return;

            switch (value)
            {
                case EnumColliderMode.Disabled:
                    {
                        m_collider.enabled = false;
                        // The recorded shape is restored while disabled, but the layer keeps
                        // whatever the last mode wrote.
                        m_collider.radius = m_origRadius;
                        m_collider.center = m_origCenter;
                        enableRigidBody(false);
                        break;
                    }
                case EnumColliderMode.Collision:
                    {
                        // The rigid body is turned off before the flag test, so it stays off in
                        // Collision mode even when the collider itself ends up disabled.
                        enableRigidBody(false);
                        // A nonzero AND means the Collision bit is set, whatever other bits the
                        // flags hold.
                        if ((Config.EnabledFlags & EnumColliderEnabledFlags.Collision) != 0)
                        {
                            m_collider.enabled = true;
                            m_collider.radius = m_origRadius * Config.CollisionScale.x;
                            m_collider.center = m_origCenter + Config.CollisionOffset;
                            m_collider.gameObject.layer = m_origLayer;
                        }
                        else
                            m_collider.enabled = false;
                        break;
                    }
                case EnumColliderMode.Radgdoll:
                    {
                        if ((Config.EnabledFlags & EnumColliderEnabledFlags.Ragdoll) != 0)
                        {
                            m_collider.enabled = true;
                            m_collider.radius = m_origRadius * Config.RagdollScale.x;
                            m_collider.center = m_origCenter + Config.RagdollOffset;
                            // The layer captured at construction stays; Collision mode writes it
                            // back.
                            m_collider.gameObject.layer = Config.RagdollLayer;
                            // This runs after the collider is enabled, resized, moved and
                            // re-layered, so the rigid body is switched on with the ragdoll shape
                            // already in place.
                            enableRigidBody(true);
                        }
                        else
                        {
                            m_collider.enabled = false;
                            enableRigidBody(false);
                        }
                        break;
                    }
            }
        }
    }
}

/// <summary>
/// Capsule version: scale x sets the radius and scale y the height, and the z component is never
/// read.
/// </summary>
public class PhysicsBodyCapsuleCollider : PhysicsBodyColliderBase
{
    private Vector3 m_origCenter;
    private float m_origRadius;
    private float m_origHeight;
    private CapsuleCollider m_collider;
    private int m_origLayer;
    public PhysicsBodyCapsuleCollider(CapsuleCollider _collider, PhysicsBodyColliderConfiguration _config)
        : base(_collider.transform, _config)
    {
        m_origCenter = _collider.center;
        m_origRadius = _collider.radius;
        m_origHeight = _collider.height;
        m_collider = _collider;
        m_origLayer = _collider.gameObject.layer;
    }

    public override EnumColliderMode ColliderMode
    {
        set
        {
            if (m_collider == null)
                return;

            switch (value)
            {
                case EnumColliderMode.Disabled:
                    {
                        m_collider.enabled = false;
                        m_collider.radius = m_origRadius;
                        m_collider.height = m_origHeight;
                        m_collider.center = m_origCenter;
                        enableRigidBody(false);
                        break;
                    }
                case EnumColliderMode.Collision:
                    {
                        enableRigidBody(false);
                        if ((Config.EnabledFlags & EnumColliderEnabledFlags.Collision) != 0)
                        {
                            m_collider.enabled = true;
                            m_collider.radius = m_origRadius * Config.CollisionScale.x;
                            // For example, height 2 with CollisionScale (1, 0.5, 1) gives height
                            // 1, while the radius keeps a factor of 1.
                            m_collider.height = m_origHeight * Config.CollisionScale.y;
                            m_collider.center = m_origCenter + Config.CollisionOffset;
                            m_collider.gameObject.layer = m_origLayer;
                        }
                        else
                            m_collider.enabled = false;
                        break;
                    }
                case EnumColliderMode.Radgdoll:
                    {
                        if ((Config.EnabledFlags & EnumColliderEnabledFlags.Ragdoll) != 0)
                        {
                            m_collider.enabled = true;
                            m_collider.radius = m_origRadius * Config.RagdollScale.x;
                            m_collider.height = m_origHeight * Config.RagdollScale.y;
                            m_collider.center = m_origCenter + Config.RagdollOffset;
                            m_collider.gameObject.layer = Config.RagdollLayer;
                            enableRigidBody(true);
                        }
                        else
                        {
                            // With the Ragdoll bit clear, only the enabled state and the rigid
                            // body change; radius, height, center and layer stay as the last mode
                            // left them.
                            m_collider.enabled = false;
                            enableRigidBody(false);
                        }
                        break;
                    }
            }
        }
    }
}


/// <summary>
/// Box version: the full scale vectors apply, one component per box axis.
/// </summary>
public class PhysicsBodyBoxCollider : PhysicsBodyColliderBase
{
    private Vector3 m_origCenter;
    private Vector3 m_origSize;
    private BoxCollider m_collider;
    private int m_origLayer;

    public PhysicsBodyBoxCollider(BoxCollider _collider, PhysicsBodyColliderConfiguration _config)
        : base(_collider.transform, _config)
    {
        m_origCenter = _collider.center;
        m_origSize = _collider.size;
        m_collider = _collider;
        m_origLayer = _collider.gameObject.layer;
    }

    public override EnumColliderMode ColliderMode
    {
        set
        {
            if (m_collider == null)
                return;

            switch (value)
            {
                case EnumColliderMode.Disabled:
                    {
                        m_collider.enabled = false;
                        m_collider.size = m_origSize;
                        m_collider.center = m_origCenter;
                        enableRigidBody(false);
                        break;
                    }
                case EnumColliderMode.Collision:
                    {
                        enableRigidBody(false);
                        if ((Config.EnabledFlags & EnumColliderEnabledFlags.Collision) != 0)
                        {
                            m_collider.enabled = true;
                            // Vector3.Scale multiplies component by component, so size (1, 2, 1)
                            // with CollisionScale (2, 1, 0.5) gives (2, 2, 0.5).
                            m_collider.size = Vector3.Scale(m_origSize, Config.CollisionScale);
                            m_collider.center = m_origCenter + Config.CollisionOffset;
                            m_collider.gameObject.layer = m_origLayer;
                        }
                        else
                            m_collider.enabled = false;
                        break;
                    }
                case EnumColliderMode.Radgdoll:
                    {
                        if ((Config.EnabledFlags & EnumColliderEnabledFlags.Ragdoll) != 0)
                        {
                            m_collider.enabled = true;
                            m_collider.size = Vector3.Scale(m_origSize, Config.RagdollScale);
                            // The offset is added to the recorded center, so center (0, 1, 0) with
                            // RagdollOffset (0, -0.2, 0) gives (0, 0.8, 0) on every switch.
                            m_collider.center = m_origCenter + Config.RagdollOffset;
                            m_collider.gameObject.layer = Config.RagdollLayer;
                            enableRigidBody(true);
                        }
                        else
                        {
                            m_collider.enabled = false;
                            enableRigidBody(false);
                        }
                        break;
                    }
            }
        }
    }
}
