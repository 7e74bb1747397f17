/*
 * Base for targeting tasks. Continue keeps an attack target only while it exists, is alive, is
 * within maxXZDistance and, when sight checking is on, has not gone unseen for more than 600
 * consecutive calls. The two check overloads decide whether a candidate is a valid target;
 * subclasses call them from CanExecute and Continue. The optional path check caches its answer
 * across calls in pathCheckResult and canPathTimer, and Start resets those counters and the unseen
 * count.
 */
using UnityEngine;

public abstract class EAITarget : EAIBase
{
    protected float maxXZDistance;
    private bool checkSight;
    private bool shouldCheckPath;
    private int pathCheckResult;
    private int canPathTimer;
    private int targetUnseenTicks;

    public EAITarget(float _maxXZDistance, bool _checkSight) : this(_maxXZDistance, _checkSight, false)
    {
    }

    public EAITarget(float _maxXZDistance, bool _checkSight, bool _checkPath)
    {
        this.pathCheckResult = 0;
        this.canPathTimer = 0;
        this.targetUnseenTicks = 0;
        this.maxXZDistance = _maxXZDistance;
        this.checkSight = _checkSight;
        this.shouldCheckPath = _checkPath;
    }

    public override bool Continue()
    {
        var attackTarget = theEntity.GetAttackTarget();
        if (attackTarget == null)
        {
            return false;
        }
        if (!attackTarget.IsAlive())
        {
            return false;
        }
        // Compares squared values, so a range of 25 means a limit of 625; a maxXZDistance of 0 or
        // less turns the range limit off.
        if (this.maxXZDistance > 0f &&
            (double)theEntity.GetDistanceSq(attackTarget) >
            (double)(this.maxXZDistance * this.maxXZDistance))
        {
            return false;
        }
        if (this.checkSight)
        {
            if (!theEntity.CanSee(attackTarget))
            {
                // The counter resets whenever the target is seen, so only an unbroken run of 601
                // unseen calls ends the task.
                if (++this.targetUnseenTicks > 600)
                {
                    return false;
                }
            }
            else
            {
                this.targetUnseenTicks = 0;
            }
        }
        return true;
    }

    public override void Start()
    {
        this.pathCheckResult = 0;
        this.canPathTimer = 0;
        this.targetUnseenTicks = 0;
    }

    public override void Reset()
    {
        // Clears the entity's attack target whichever task set it.
        theEntity.SetAttackTarget(null, 0);
    }

    protected bool check(EntityPlayer _e)
    {
        if (!_e)
        {
            return false;
        }

        // At night a feral entity accepts any player within 100, without the sight, home-range and
        // stealth checks.
        if (theEntity.isFeral)
        {
            if (!theEntity.world.IsDaytime())
            {
                if (theEntity.GetDistance(_e) <= 100f)
                {
                    return true;
                }
            }
        }

        // Otherwise a player counts if it passes the general check or is closer than 1.5, so a
        // player right next to the entity is taken even when unseen.
        return this.check((EntityAlive)_e) || theEntity.GetDistance(_e) < 1.5f;
    }

    protected bool check(EntityAlive _e)
    {
        if (!_e)
        {
            return false;
        }
        if (_e == theEntity)
        {
            return false;
        }
        if (!_e.IsAlive())
        {
            return false;
        }
        Vector3i blockPos = World.worldToBlockPos(_e.position);
        if (!theEntity.isWithinHomeDistance(blockPos.x, blockPos.y, blockPos.z))
        {
            return false;
        }
        bool visible = theEntity.CanSee(_e);
        if (this.checkSight && !visible)
        {
            return false;
        }
        var ep = _e as EntityPlayer;
        if (ep != null)
        {
            if (!theEntity.CanSeeStealth(theEntity.GetDistance(ep), ep.Stealth.lightLevel))
            {
                return false;
            }
        }

        // The path result is cached in pathCheckResult (1 reachable, 2 not) and recomputed only when
        // canPathTimer runs out.
        if (this.shouldCheckPath)
        {
            // The timer drops by one on each check call; once it reaches zero the cached result is
            // discarded and the path is tested again.
            if (--this.canPathTimer <= 0)
            {
                this.pathCheckResult = 0;
            }
            if (this.pathCheckResult == 0)
            {
                this.pathCheckResult = (!this.canPathToEntity(_e)) ? 2 : 1;
            }
            if (this.pathCheckResult == 2)
            {
                return false;
            }
        }
        return true;
    }

    private bool canPathToEntity(EntityAlive _e)
    {
        // The next recheck comes after 10 to 14 calls, since Next(5) yields 0 to 4.
        this.canPathTimer = 10 + theEntity.GetRandom().Next(5);
        var path = theEntity.getNavigator().GetPathToEntity(_e, theEntity.IsAlert);
        if (path == null)
        {
            return false;
        }

        var pathPoint = path.getFinalPathPoint();
        if (pathPoint == null)
        {
            return false;
        }

        // The path must end near the target horizontally: dx²+dz² ≤ 2.3, so an offset of (1,1)
        // giving 2 passes, while (2,0) giving 4 fails.
        var dx = pathPoint.xCoord - Utils.Fastfloor(_e.position.x);
        var dz = pathPoint.zCoord - Utils.Fastfloor(_e.position.z);

        return dx * dx + dz * dz <= 2.3f;
    }
}
