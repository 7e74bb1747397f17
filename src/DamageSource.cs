using UnityEngine;

/// <summary>What dealt a damage, and the direction it came from.</summary>
public class DamageSource
{
    public EnumDamageSourceType damageType;

    public Vector3 direction;

    public DamageSource(EnumDamageSourceType _damageType, Vector3 _direction)
    {
        this.damageType = _damageType;
        this.direction = _direction;
    }
}
