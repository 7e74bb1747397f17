using UnityEngine;

/// <summary>A damage an entity dealt: who dealt it (the source's entity) and which part of the body it hit.</summary>
public class DamageSourceEntity : DamageSource
{
    /// <summary>The name of the collider hit, where it was and where on it.</summary>
    public string hitTransformName;

    public Vector3 hitTransformPosition;

    public Vector2 uvHit;

    public DamageSourceEntity(EnumDamageSourceType _damageType, int _ownerEntityId, Vector3 _direction, string _hitTransformName, Vector3 _hitTransformPosition, Vector2 _uvHit) : base(_damageType, _ownerEntityId, _direction)
    {
        this.hitTransformName = _hitTransformName;
        this.hitTransformPosition = _hitTransformPosition;
        this.uvHit = _uvHit;
    }
}
