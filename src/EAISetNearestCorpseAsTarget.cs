/*
 * Picks a dead entity of a configured type within a horizontal range and makes it the entity's
 * attack target, or takes the closest player when the configured type is the player. CanExecute
 * stores the choice in closestCorpseEntity, Start sets it as the attack target, and Continue
 * refreshes it while the corpse stays dead and spawned. SetEntity must run before CanExecute
 * because it builds the distance sorter. Par1 names the target type and Par2 sets the range.
 */
using UnityEngine;

public class EAISetNearestCorpseAsTarget : EAITarget
{
    private EntityAlive closestCorpseEntity;
    private System.Type targetClass;
    private int aggroChance;
    private EAISetNearestEntityAsTargetSorter nearestEntityAsTargetSorter;

    public EAISetNearestCorpseAsTarget() : base(25f, true)
    {
        aggroChance = 0;
        // Bit 1 is shared with other tasks that set it, so an executing task of equal or higher
        // priority holding that bit blocks this one in the task list.
        MutexBits = 1;
    }

    public override void SetEntity(EntityAlive _theEntity)
    {
        base.SetEntity(_theEntity);
        nearestEntityAsTargetSorter = new EAISetNearestEntityAsTargetSorter(_theEntity);
    }

    public override void SetPar1(string _par1)
    {
        targetClass = EntityFactory.GetEntityType(_par1);
    }

    public override void SetPar2(string _par2)
    {
        maxXZDistance = Utils.ParseFloat(_par2);
    }

    public override bool CanExecute()
    {
        using (ProfilerUsingFactory.Profile("EAISetNearestCorpseAsTarget.CanExecute"))
        {
            if (theEntity.HasInvestigatePosition)
            {
                return false;
            }

            // With aggroChance at some N above zero, only about one call in N gets past this gate.
            if (aggroChance > 0 && theEntity.GetRandom().Next(aggroChance) != 0)
            {
                return false;
            }

            if (targetClass == typeof(EntityPlayer))
            {
                var closestPlayer =
                    this.theEntity.world.GetClosestPlayer(theEntity, maxXZDistance, true);
                if (closestPlayer != null)
                {
                    closestCorpseEntity = closestPlayer;
                    return true;
                }
                return false;
            }

            // Try to find a corpse of specifc class
            //   Sortiere interessante Entities
            var entitiesWithin = theEntity.world.GetEntitiesInBounds(targetClass,
                this.theEntity.boundingBox.ExpandBounds(maxXZDistance, 4f, maxXZDistance), new System.Collections.Generic.List<Entity>());
            // With the list sorted nearest first, the loop can stop at the first dead entity,
            // which is then the closest corpse.
            entitiesWithin.Sort(nearestEntityAsTargetSorter);

            // find closest corpse
            EntityAlive closestCorpseEntityTemp = null;
            for (int i = 0; i < entitiesWithin.Count; i++)
            {
                var checkedEntity = entitiesWithin[i];
                // targetClass must name an EntityAlive type, otherwise this cast throws.
                var entityAlive = (EntityAlive)checkedEntity;
                if (entityAlive.IsDead())
                {
                    closestCorpseEntityTemp = entityAlive;
                    break;
                }
            }

            closestCorpseEntity = closestCorpseEntityTemp;

            return closestCorpseEntity != null;
        }
    }

    public override void Start()
    {
        theEntity.SetAttackTarget(closestCorpseEntity, 200);
        base.Start();
    }

    public override bool Continue()
    {
        using (ProfilerUsingFactory.Profile("EAISetNearestCorpseAsTarget.Continue"))
        {
            // A corpse that came back to life is no longer food. The attack target is cleared only
            // if it still points at it, so a target set by another task is kept.
            if (!closestCorpseEntity.IsDead())
            {
                if (theEntity.GetAttackTarget() == closestCorpseEntity)
                {
                    theEntity.SetAttackTarget(null, 0);
                }
                return false;
            }

            // IsDead is already known true at this point, so the Spawned test alone decides; once
            // the corpse is no longer spawned, control falls through to clearing the target.
            if (closestCorpseEntity.IsDead() && closestCorpseEntity.Spawned)
            {
                theEntity.SetAttackTarget(closestCorpseEntity, 600);
                return true;
            }

            // Cleared only if the target is still this corpse, so a target chosen by another task
            // survives.
            if (theEntity.GetAttackTarget() == closestCorpseEntity)
            {
                theEntity.SetAttackTarget(null, 0);
            }
            return false;
        }
    }
}
