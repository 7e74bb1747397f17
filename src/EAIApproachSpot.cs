/*
 * Walks the entity to its investigate position. CanExecute starts the task whenever such a
 * position is set. Start and Update request paths to it every 10 or more Updates. Continue ends
 * the task on arrival, clearing the position, or once a path has arrived and the navigator no
 * longer has one.
 */
using UnityEngine;

public class EAIApproachSpot : EAIBase
{
    private Vector3 target;

    private Vector3 unStuckTarget;

    /// <summary>
    /// True until Update sees a path, so a first request that is still pending does not end the
    /// task; Reset sets it back.
    /// </summary>
    private bool awaitingPath = true;

    private int pathfindTick;

    private bool IsInvestigating;

    public EAIApproachSpot()
    {
        MutexBits = 3;
    }

    public override bool CanExecute()
    {
        bool result = false;
        if (base.theEntity.HasInvestigatePosition)
        {
            IsInvestigating = true;
            unStuckTarget = (target = base.theEntity.InvestigatePosition);
            result = true;
        }
        return result;
    }

    public override bool Continue()
    {
        // awaitingPath stays true until a path arrives, so a pending path request does not end the
        // task.
        if (!awaitingPath && base.theEntity.getNavigator().getPath() == null)
        {
            return false;
        }
        Vector3 toTarget = base.theEntity.GetPosition() - target;
        // A squared distance of 2.5 is about 1.58 units.
        if (toTarget.sqrMagnitude < 2.5f)
        {
            if (IsInvestigating)
            {
                base.theEntity.SetInvestigatePosition(Vector3.zero, 0);
            }
            return false;
        }
        // Within 10 units, a finished path also counts as arrival when its last point lies within
        // 1.3 units of the spot horizontally (1.69 is 1.3 squared).
        if (toTarget.sqrMagnitude <= 100f)
        {
            if (base.theEntity.getNavigator().getPath() != null && base.theEntity.getNavigator().getPath().isFinished())
            {
                Legacy.PathEntity path = base.theEntity.getNavigator().getPath();
                Vector3 pathEnd = new Vector3(path.getFinalPathPoint().xCoord, path.getFinalPathPoint().yCoord, path.getFinalPathPoint().zCoord);
                Vector3 endToTarget = target - pathEnd;
                endToTarget.y = 0f;
                if (endToTarget.sqrMagnitude < 1.6900000000000002)
                {
                    if (IsInvestigating)
                    {
                        base.theEntity.SetInvestigatePosition(Vector3.zero, 0);
                    }
                    return false;
                }
            }
        }
        return true;
    }

    public override void Start()
    {
        ResetFindPath();
    }

    public override void Update()
    {
        Legacy.PathEntity path = theEntity.getNavigator().getPath();
        if (path != null)
        {
            awaitingPath = false;
        }
        // The entity looks at the spot while following an unfinished path without being blocked,
        // while in water, or while moving faster than 0.01 forward or sideways.
        bool shouldLook = false;
        if (path != null && !path.isFinished() && !base.theEntity.isCollidedHorizontally)
        {
            shouldLook = true;
        }
        if (theEntity.IsInWater())
        {
            shouldLook = true;
        }
        if (Mathf.Abs(theEntity.speedForward) > 0.01f || Mathf.Abs(theEntity.speedStrafe) > 0.01f)
        {
            shouldLook = true;
        }
        if (shouldLook)
        {
            theEntity.SetLookPosition(target);
        }
        if (--pathfindTick <= 0)
        {
            ResetFindPath();
        }
    }

    private void ResetFindPath()
    {
        pathfindTick = 10 + theEntity.GetRandom().Next(15);
        Legacy.PathFinderThread.Instance.FindPath(theEntity, target, theEntity.GetApproachSpeed(), this);
    }

    public override void Reset()
    {
        // Clearing the path, the look point and the flags readies the task for a later CanExecute.
        theEntity.getNavigator().clearPathEntity();
        theEntity.SetLookPosition(Vector3.zero);
        awaitingPath = true;
        IsInvestigating = false;
    }
}
