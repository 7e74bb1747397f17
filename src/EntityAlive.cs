using System.Collections.Generic;
using Legacy;
using UnityEngine;

/// <summary>
/// An entity that lives and dies: it has stats, moves along its navigator's paths at the speed of
/// what it does, and decides with the utility AI packages its class gives it.
/// </summary>
public class EntityAlive : Entity
{
    public EntityStats Stats = new EntityStats();

    /// <summary>The names of the utility AI packages the entity decides with.</summary>
    public List<string> AIPackages = new List<string>();

    public Inventory inventory;

    public EntityAlive()
    {
        this.inventory = new Inventory(this);
    }

    /// <summary>True while the entity knows of an enemy near it.</summary>
    public bool IsAlert;

    /// <summary>Ticks since it was last attacked, counting down to 0.</summary>
    public int hasBeenAttackedTime;

    public float speedWander = 1f;

    public float speedApproach = 2f;

    public float speedPanic = 3f;

    private PathNavigate navigator = new PathNavigate();

    public PathNavigate getNavigator()
    {
        return this.navigator;
    }

    public float GetWanderSpeed()
    {
        return this.speedWander;
    }

    public float GetApproachSpeed()
    {
        return this.speedApproach;
    }

    public float GetPanicSpeed()
    {
        return this.speedPanic;
    }

    private bool isDead;

    /// <summary>The id of the entity it attacks, as the server sent it; -1 for none.</summary>
    public int net_attackTargetId = -1;

    /// <summary>True while it sleeps in its sleeper pose.</summary>
    public bool IsSleeping;

    public int lastSleeperPose;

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

    /// <summary>It lies down to sleep in the given pose.</summary>
    public virtual void TriggerSleeperPose(int _pose)
    {
        this.IsSleeping = true;
        this.lastSleeperPose = _pose;
    }

    /// <summary>A sleeper wakes up; one that is awake stays as it is.</summary>
    public void ConditionalTriggerSleeperWakeUp()
    {
        this.IsSleeping = false;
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
