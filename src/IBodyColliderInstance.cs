using UnityEngine;

/// <summary>A collider of a model bound to the configuration of its layout.</summary>
public interface IBodyColliderInstance
{
    Transform Transform { get; }

    PhysicsBodyColliderConfiguration Config { get; }

    EnumColliderMode ColliderMode { set; }
}
