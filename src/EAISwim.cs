/*
 * Keeps an entity afloat: the task can run whenever the entity is in water or lava, and each
 * update asks the jump helper to jump with about 80% chance. SetEntity flags the navigator for
 * drowning and water once.
 */
using UnityEngine;

public class EAISwim : EAIBase
{
    public EAISwim()
    {
        this.MutexBits = 4;
    }

    public override void SetEntity(EntityAlive _theEntity)
    {
        base.SetEntity(_theEntity);
        theEntity.getNavigator().setCanDrown(true);
        theEntity.getNavigator().setInWater(true);
    }

    public override bool CanExecute()
    {
        return theEntity.IsInWater() || theEntity.IsInLava();
    }

    public override void Update()
    {
        if (this.theEntity.GetRandom().NextDouble() < 0.8f)
            this.theEntity.getJumpHelper().setJumping();
    }
}
