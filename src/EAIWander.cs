/*
 * Now and then walks the entity to a random point, or away from its last target position when it
 * is alert, by handing the point to the pathfinder thread at wander speed. CanExecute rejects
 * sleeping or waking enemies, stunned entities, and entities whose no-player-adjacent tick count
 * is 111 or more. Continue stops on a stun or once the navigator has no path and is not planning
 * one.
 */
using UnityEngine;

public class EAIWander : EAIBase
{
    private Vector3 randomPosition;
    private EntityEnemy theEnemy;

    public EAIWander()
    {
        this.MutexBits = 1;
    }

    public override void SetEntity(EntityAlive _theEntity)
    {
        base.SetEntity(_theEntity);
        this.theEnemy = _theEntity as EntityEnemy;
    }

    public override bool CanExecute()
    {
        if (this.theEnemy != null)
        {
            if (this.theEnemy.sleepingOrWakingUp)
            {
                return false;
            }
        }
        if (this.theEntity.GetTicksNoPlayerAdjacent() >= 111)
        {
            return false;
        }
        if (this.theEntity.bodyDamage.CurrentStun != EnumEntityStunType.None)
        {
            return false;
        }
        // Passes on about one call in 100, so a wander starts rarely even when everything else
        // allows it.
        if (this.theEntity.GetRandom().Next(100) != 0)
        {
            return false;
        }
        int range = 10;
        Vector3 v;
        if (this.theEntity.IsAlert)
        {
            // this would seem to handle running away
            range *= 2;
            v = RandomPositionGenerator.CalcAway(this.theEntity, 
                range, range,
                this.theEntity.LastTargetPos);
        }
        else
        {
            // this is else the usual code.  
            v = RandomPositionGenerator.Calc(this.theEntity, range, range);
        }

        // A zero vector means no point was found, and the task does not start.
        if (v.Equals(Vector3.zero))
        {
            return false;
        }
        this.randomPosition = v;
        return true;
    }

    public override bool Continue()
    {
        if (this.theEntity.bodyDamage.CurrentStun != EnumEntityStunType.None)
        {
            return false;
        }
        return !this.theEntity.getNavigator().noPathAndNotPlanningOne();
    }

    public override void Start()
    {
        Legacy.PathFinderThread.Instance.FindPath(this.theEntity, this.randomPosition,
            this.theEntity.GetWanderSpeed(), this);
    }
}
