using UnityEngine;

/// <summary>
/// An entity that lives and dies: players, zombies, animals.
/// </summary>
public class EntityAlive : Entity
{
    private bool isDead;

    private EntityAlive attackTarget;

    private int attackTargetTicks;

    private Vector3 investigatePosition;

    private int investigatePositionTicks;

    public override bool IsDead()
    {
        return this.isDead;
    }

    public virtual void Kill(DamageResponse _dmResponse)
    {
        this.isDead = true;
    }

    /// <summary>The entity to attack, for _attackTargetTime ticks.</summary>
    public void SetAttackTarget(EntityAlive _attackTarget, int _attackTargetTime)
    {
        this.attackTarget = _attackTarget;
        this.attackTargetTicks = _attackTargetTime;
    }

    /// <summary>A spot to go and look at, for _ticks ticks.</summary>
    public void SetInvestigatePosition(Vector3 _pos, int _ticks)
    {
        this.investigatePosition = _pos;
        this.investigatePositionTicks = _ticks;
    }
}
