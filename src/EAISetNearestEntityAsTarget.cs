using System.Collections.Generic;
using UnityEngine;

public class EAISetNearestEntityAsTarget : EAITarget
{
    /// <summary>
    /// This list is shared by every instance and filled by GetEntitiesInBounds. Each branch clears
    /// it after use so the next call starts empty.
    /// </summary>
    private static List<Entity> nearByEntities = new List<Entity>();

    private EntityAlive attackTarget;
    private EntityPlayer closestPlayer;
    private System.Type targetClass;
    private int aggroChance;
    private Vector3 lastOpponentPosition;
    private EAISetNearestEntityAsTargetSorter nearestEntityAsTargetSorter;

    public EAISetNearestEntityAsTarget() : base(25f, true)
    {
        aggroChance = 0;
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

    public override void SetPar2(string _par2)	// to be used for distance check from current position xz
    {
        maxXZDistance = Utils.ParseFloat(_par2);
    }

    public override bool CanExecute()
    {
        using (ProfilerUsingFactory.Profile("EAISetNearestEntityAsTarget.CanExecute"))
        {
            if (aggroChance > 0 && theEntity.GetRandom().Next(aggroChance) != 0)
            {
                return false;
            }

            if (targetClass == typeof(EntityPlayer))
            {
                //         section for sensing players
                if (this.theEntity.IsSleeping && this.theEntity.IsSleeperDecoy)
                {
                    //             sleeping decoy zombies don't ever sense, so skip all this processing
                    return false;
                }

                // The search box extends the see distance on all three axes, and sorting leaves
                // the nearest player first.
                var seeDist = theEntity.GetSeeDistance();
                theEntity.world.GetEntitiesInBounds(targetClass,
                    this.theEntity.boundingBox.ExpandBounds(seeDist, seeDist, seeDist), nearByEntities);
                nearByEntities.Sort(nearestEntityAsTargetSorter);

                if (this.theEntity.IsSleeping)
                {
                    // sleeping entities sense the nearest player in range who is visible and outside of stealth within the WakeUp range.  
                    //  When a player is detected, the sleeper wakes up
                    // if hasn't woken up, and if player visible but outside of wake light sensitivity distance, sleeper groans.  
                    //  beyond groan distance, sleeper snores
                    EntityPlayer pickedPlayer = null;
                    var pickedPlayerDist = float.MaxValue;
                    bool didGroan = false;
                    // start with a noise sense before looking for a player
                    if (theEntity.noisePlayer != null)
                    {
                        // Noise at or above noiseWake picks the noise source outright, using the
                        // noise distance. Quieter noise at or above noiseGroan only marks a groan.
                        if (theEntity.noisePlayerVolume >= theEntity.noiseWake)
                        {
                            pickedPlayer = theEntity.noisePlayer;
                            pickedPlayerDist = theEntity.noisePlayerDistance;
                        }
                        else if (theEntity.noisePlayerVolume >= theEntity.noiseGroan)
                        {
                            didGroan = true;
                        }
                    }

                    for (int i = 0; i < nearByEntities.Count; i++)
                    {
                        var checkedEnt = nearByEntities[i];
                        var tempPlayer = (EntityPlayer)checkedEnt;
                        if (theEntity.CanSee(tempPlayer))
                        {
                            float checkedDistance = theEntity.GetDistance(tempPlayer);
                            // GetSleeperSightScale decides from distance and the player's light
                            // level whether being seen wakes the sleeper or only makes it groan.
                            theEntity.GetSleeperSightScale(checkedDistance, tempPlayer.Stealth.lightLevel, out bool awakened, out bool groaned);
                            if (awakened)
                            {
                                // sleeper is close enough and player is bright enough to wakeup Zombie
                                if (pickedPlayer == null || checkedDistance < pickedPlayerDist)
                                {
                                    pickedPlayer = tempPlayer;
                                    pickedPlayerDist = checkedDistance;
                                }
                            }
                            else
                            {
                                // A groan from any visible player is remembered, but it only
                                // matters when nobody woke the sleeper.
                                didGroan = didGroan || groaned;
                            }
                        }
                    }

                    // The shared list is cleared before returning on every path.
                    nearByEntities.Clear();
                    if (pickedPlayer != null)
                    {
                        closestPlayer = pickedPlayer;
                        attackTarget = pickedPlayer;
						return true;
                    }

                    if (didGroan)
                    {
                        // zombie groans instead of being sufficiently bright
                        theEntity.Groan();
                    }
                    else
                    {
                        // just snoring
                        theEntity.Snore();
                    }
                    return false;
                }

                // else not sleeping, but in wander mode
                var num = float.MaxValue;
                // Only players nearer than the best match so far are tested, so sight and stealth
                // checks are skipped for farther ones.
                for (int i = 0; i < nearByEntities.Count; i++)
                {
                    var checkedEnt = nearByEntities[i];
                    var tempPlayer = (EntityPlayer)checkedEnt;
                    var dist = theEntity.GetDistance(tempPlayer);
                    if (dist < num)
                    {
                        if (theEntity.CanSee(tempPlayer))
                        {
                            if (theEntity.CanSeeStealth(dist, tempPlayer.Stealth.lightLevel))
                            {
                                num = dist;
                                attackTarget = tempPlayer;
                            }
                        }
                    }
                }

                nearByEntities.Clear();
                // When nothing is seen but a player made noise, the entity investigates that
                // position, yet this call still returns false.
                if (attackTarget == null)
                {
                    if (theEntity.noisePlayer != null)
                    {
                        theEntity.SetInvestigatePosition(theEntity.noisePlayer.position, 1200);
                    }
                }

                closestPlayer = attackTarget as EntityPlayer;
                return attackTarget != null;
            }

            // Sleepers only sense players; other target classes are ignored while asleep.
            if (theEntity.IsSleeping)
            {
                return false;
            }

            //         Continue with the adjusted normal search
            if (theEntity.HasInvestigatePosition)
            {
                return false;
            }

            //  section for using NearestEntityAsTarget, which seems to be just an attack target of any type with a maxXZDistance set
            //   Sortiere interessante Entities
            var entitiesWithin = theEntity.world.GetEntitiesInBounds(targetClass,
                this.theEntity.boundingBox.ExpandBounds(maxXZDistance, 4f, maxXZDistance), nearByEntities);
            // The box reaches maxXZDistance horizontally and 4 units vertically. The nearest
            // entity that passes check becomes the target, and its position is remembered.
            entitiesWithin.Sort(nearestEntityAsTargetSorter);

            // Prüfe Kriterien für alle und nehme den nächsten / besten
            EntityAlive entityAlive1 = null;
            for (int i = 0; i < entitiesWithin.Count; i++)
            {
                var checkedEntity = entitiesWithin[i];
                var entityAlive = (EntityAlive)checkedEntity;
                if (entityAlive is EntityPlayer ? check((EntityPlayer)entityAlive) : check(entityAlive))
                {
                    entityAlive1 = entityAlive;
                    lastOpponentPosition = entityAlive1.GetPosition();
                    break;
                }
            }

            nearByEntities.Clear();
            attackTarget = entityAlive1;
            closestPlayer = entityAlive1 as EntityPlayer;

            return attackTarget != null;
        }
    }

    public override void Start()
    {
        theEntity.SetAttackTarget(attackTarget, 200);
        theEntity.ConditionalTriggerSleeperWakeUp();
        base.Start();
    }

    public override void Reset()
    {
        // Clearing here matters because the awake player search only assigns attackTarget on a
        // match, so a stale value would read as found.
        attackTarget = null;
        closestPlayer = null;
    }

    public override bool Continue()
    {
        using (ProfilerUsingFactory.Profile("EAISetNearestEntityAsTarget.Continue"))
        {
            // attackTarget is non-null here because the scheduler only calls Continue after
            // CanExecute returned true.
            if (attackTarget.IsDead())
            {
                if (theEntity.GetAttackTarget() == attackTarget)
                {
                    theEntity.SetAttackTarget(null, 0);
                }
                return false;
            }

            // closestPlayer is null for non-player targets, which skips the stealth test.
            if (attackTarget is EntityPlayer ? check((EntityPlayer)attackTarget) : check(attackTarget))
            {
                // Check that the player is not hidden by stealth
                if (this.closestPlayer == null || theEntity.CanSeeStealth(theEntity.GetDistance(attackTarget), this.closestPlayer.Stealth.lightLevel))
                {
                    theEntity.SetAttackTarget(attackTarget, 600);
                    this.lastOpponentPosition = attackTarget.GetPosition();
                    return true;
                }
            }

            // 2.25 is 1.5 squared. Once within 1.5 units of where the target was last seen, the
            // spot is dropped so it is not investigated.
            if (theEntity.GetDistanceSq(this.lastOpponentPosition) < 2.25f)
            {
                // Vector3.zero marks no position, so a real last position exactly at the origin is
                // also treated as none.
                this.lastOpponentPosition = Vector3.zero;
            }

            //	We no longer see the attackTarget, but was it our current attack target?
            if (theEntity.GetAttackTarget() != attackTarget)
            {
                return false;
            }

            //	We lost it, so clear the attack, save as investigatePos, and start searching
            theEntity.SetAttackTarget(null, 0);

            // The alert time is set only when a player was lost.
            if (attackTarget is EntityPlayer)
            {
                theEntity.SetAlertTime(20 * Constants.cEnemySenseMemory);
            }

            if (this.lastOpponentPosition != Vector3.zero)
            {
                theEntity.SetInvestigatePosition(this.lastOpponentPosition, 20 * Constants.cEnemySenseMemory);
            }

            return false;
        }
    }
}
