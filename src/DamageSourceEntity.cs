using UnityEngine;

/// <summary>A damage an entity dealt: who dealt it is the source's entity.</summary>
public class DamageSourceEntity : DamageSource
{
    public DamageSourceEntity(EnumDamageSourceType _damageType, int _ownerEntityId, Vector3 _direction, string _hitTransformName, Vector3 _hitTransformPosition, Vector2 _uvHit) : base(_damageType, _ownerEntityId)
    {
    }
}
