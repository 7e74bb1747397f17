using UnityEngine;

/// <summary>
/// A task of an entity's AI task lists (EAITaskList). Tasks whose MutexBits overlap do not run
/// together; the list asks CanExecute to start one, Continue to keep it, and calls Start, Update and
/// Reset. The entity class names each task with up to two parameters (SetPar1, SetPar2).
/// </summary>
public abstract class EAIBase
{
    public EntityAlive theEntity;

    public int MutexBits;

    public virtual void SetEntity(EntityAlive _theEntity)
    {
        this.theEntity = _theEntity;
    }

    public virtual void SetPar1(string _par1)
    {
    }

    public virtual void SetPar2(string _par2)
    {
    }

    public abstract bool CanExecute();

    public virtual bool Continue()
    {
        return this.CanExecute();
    }

    /// <summary>A continuous task may be pre-empted by a task of higher priority.</summary>
    public virtual bool IsContinuous()
    {
        return true;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Reset()
    {
    }

    /// <summary>A task may veto a planned path; none does by default.</summary>
    public virtual bool IsPathUsageBlocked(Legacy.PathEntity _path)
    {
        return false;
    }

    /// <summary>The entity has something to go for: an attack target or an investigate position.</summary>
    public static bool EntityHasTarget(EntityAlive _entity)
    {
        return _entity.GetAttackTarget() != null || _entity.HasInvestigatePosition;
    }

    /// <summary>Where the attack target stands, else the investigate position.</summary>
    public static Vector3 GetTargetPos(EntityAlive _entity)
    {
        return _entity.GetAttackTarget() != null ? _entity.GetAttackTarget().GetPosition() : _entity.InvestigatePosition;
    }

    public override string ToString()
    {
        return this.GetType().Name;
    }
}
