/*
 * Sends an entity back toward its home once it is beyond its home distance. CanExecute picks a
 * point toward the home position and stores it, Start hands it to the pathfinder thread at wander
 * speed, and Continue holds while the navigator has a path or is planning one. SetPar1 ignores its
 * argument.
 */
using UnityEngine;

public class EAITerritorial : EAIBase
{
    private Vector3 pathPosition;

    public EAITerritorial()
    {
        this.MutexBits = 1;
    }

    public override void SetPar1(string _iRange)
    {
    }

    public override bool CanExecute()
    {
        if (this.theEntity.isWithinHomeDistanceCurrentPosition())
        {
            return false;
        }
        var homePosition = this.theEntity.getHomePosition();
        var vector = RandomPositionGenerator.CalcTowards(this.theEntity,
            this.theEntity.getMaximumHomeDistance(), 7, homePosition.position.ToVector3());
        // A zero vector is the "no point found" result, so a point exactly at the origin is also
        // rejected.
        if (vector.Equals(Vector3.zero))
        {
            return false;
        }
        this.pathPosition = vector;
        return true;
    }

    public override bool Continue()
    {
        return !this.theEntity.getNavigator().noPathAndNotPlanningOne();
    }

    public override void Start()
    {
        Legacy.PathFinderThread.Instance.FindPath(this.theEntity, this.pathPosition,
            this.theEntity.GetWanderSpeed(), this);
    }
}
