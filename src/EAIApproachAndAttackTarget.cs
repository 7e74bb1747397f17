/*
 * Moves an entity toward its attack target and attacks once in reach, or walks to a dead target's
 * body and feeds on it. CanExecute accepts a target only if its runtime type fits the class named
 * by SetPar1, and it records whether that target was already dead. Sleepers, and entities with a
 * positive MaxChaseTime, count down a chase budget in Update. When the budget runs out, the entity
 * raises an EAIBlockingTargetTask flag, paths back to ChaseReturnLocation and clears that location
 * on arrival, which ends the task through Continue. Damage between the entity and its target
 * refills the budget.
 */
using System;
using UnityEngine;

public class EAIApproachAndAttackTarget : EAIBase
{
    /// <summary>
    /// Chase budget for sleepers, used in place of MaxChaseTime; at 0.05 per Update it lasts 1800
    /// Updates.
    /// </summary>
    private const float SleeperChaseTime = 90f;

    private EntityAlive entityTarget;

    /// <summary>
    /// Countdown in Updates between attack attempts or bite sounds, refilled from
    /// GetAttackTimeoutTicks.
    /// </summary>
    private int Task_Timeout;

    /// <summary>
    /// Set by the constructor; when true, Continue also requires the target to stand within the
    /// entity's home distance.
    /// </summary>
    private bool limitToHomeDistance;

    /// <summary>
    /// Resolved from the SetPar1 class name; while it is null, CanExecute never accepts a target.
    /// </summary>
    private Type classType;

    /// <summary>
    /// Updates left until the next path request; after each request it is reset to 10 plus a random
    /// amount.
    /// </summary>
    private int pathfindTick;

    /// <summary>
    /// Parsed by SetPar2; zero or less turns off the chase countdown for entities that are not
    /// sleepers.
    /// </summary>
    private float MaxChaseTime;

    /// <summary>
    /// Remaining chase budget, lowered by 0.05 each Update; at or below zero the entity gives up
    /// and heads back.
    /// </summary>
    private float ChaseTime;

    private bool HasInFov;
    
    /// <summary>
    /// True once the target was within stop distance; while it is set, Update skips its periodic
    /// approach path requests.
    /// </summary>
    private bool isWithinHitDistance;

    private bool isFeeding;

    /// <summary>
    /// Set when a fallback path was already requested and the navigator still has none; the entity
    /// then walks straight at the target instead of repathing.
    /// </summary>
    private bool steerDirectly;

    /// <summary>
    /// Marks that the no-path fallback request was made, so the next Update that still finds no
    /// path switches to steering directly.
    /// </summary>
    private bool fallbackPathRequested;

    /// <summary>
    /// Whether the target was dead when CanExecute ran; it picks between attacking and feeding.
    /// </summary>
    private bool targetIsDead;

    /// <summary>
    /// First EAIBlockingTargetTask of the entity, fetched the first time a chase runs out; its flag
    /// is raised on give-up and lowered by Reset or by fresh damage.
    /// </summary>
    private EAIBlockingTargetTask myBlockTask;

    public EAIApproachAndAttackTarget(bool par3)
    {
        Task_Timeout = 0;
        limitToHomeDistance = par3;
        // Bits 1 and 2; bit 1 is also the value EAIBlockingTargetTask uses.
        MutexBits = 3;
    }

    public EAIApproachAndAttackTarget()
        : this(false)
    {
    }

    public override void SetPar1(string _className)
    {
        // Type.GetType returns null for a name it cannot resolve, which leaves the task unable to
        // start.
        classType = Type.GetType(_className);
    }

    public override void SetPar2(string _maxChaseTime)
    {
        MaxChaseTime = Utils.ParseFloat(_maxChaseTime);
    }

    public override bool CanExecute()
    {
        using (ProfilerUsingFactory.Profile("39d9726f28a338fa8a86dc8cf20c4bbf"))
        {
            // Stunned, sleeping or waking entities never start the task.
            if (!base.theEntity.sleepingOrWakingUp && base.theEntity.bodyDamage.CurrentStun == EnumEntityStunType.None)
            {
                entityTarget = base.theEntity.GetAttackTarget();
                if (entityTarget == null)
                {
                    return false;
                }
                // Continue ends the task if that state flips.
                targetIsDead = entityTarget.IsDead();
                // IsAssignableFrom accepts the named type and any type derived from it.
                if (classType != null && classType.IsAssignableFrom(entityTarget.GetType()))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public override bool Continue()
    {
        using (ProfilerUsingFactory.Profile("a53c76de6dc241ef4dac916bf7e2b10b"))
        {
            if (!theEntity.sleepingOrWakingUp && theEntity.bodyDamage.CurrentStun == EnumEntityStunType.None)
            {
                // The chase budget is spent or was never set; for chasing entities this decides
                // between restarting the chase and only walking home.
                if (ChaseTime <= 0f)
                {
                    if (MaxChaseTime > 0f || theEntity.IsSleeper)
                    {
                        // A revenge target equal to the attack target means the entity was
                        // provoked again, so the revenge target is consumed, the budget is
                        // refilled and the path home is dropped.
                        if (theEntity.GetRevengeTarget() != null && theEntity.GetAttackTarget() != null && theEntity.GetAttackTarget() == theEntity.GetRevengeTarget())
                        {
                            // An existing return point is kept, so repeated chases still lead back
                            // to the first start point.
                            if (theEntity.ChaseReturnLocation == Vector3.zero)
                            {
                                theEntity.ChaseReturnLocation = (theEntity.IsSleeper ? theEntity.SleeperSpawnPosition : theEntity.GetPosition());
                            }
                            theEntity.SetRevengeTarget(null);
                            ChaseTime = ((!theEntity.IsSleeper) ? MaxChaseTime : SleeperChaseTime);
                            theEntity.getNavigator().clearPathEntity();
                        }
                        else
                        {
                            // Otherwise the task lives only while a return point is set; Update
                            // clears it when the walk home ends.
                            return theEntity.ChaseReturnLocation != Vector3.zero;
                        }
                    }
                }
                entityTarget = theEntity.GetAttackTarget();
                if (entityTarget == null)
                {
                    return false;
                }
                // A death between CanExecute and now stops the attack run; the next run starts in
                // feeding mode.
                if (entityTarget.IsDead() != targetIsDead)
                {
                    return false;
                }
                // Without limitToHomeDistance, no home-distance limit applies.
                if (!limitToHomeDistance)
                {
                    return true;
                }
                // The target coordinates are floored to block cells before the home-distance
                // check.
                return theEntity.isWithinHomeDistance(Utils.Fastfloor(entityTarget.position.x), Utils.Fastfloor(entityTarget.position.y), Utils.Fastfloor(entityTarget.position.z));
            }
            return false;
        }
    }

    public override void Start()
    {
        // A MaxChaseTime of zero gives non-sleepers a zero budget, but Update and Continue only
        // count down when MaxChaseTime is positive or the entity is a sleeper.
        ChaseTime = (theEntity.IsSleeper ? SleeperChaseTime : MaxChaseTime);
        if (theEntity.ChaseReturnLocation == Vector3.zero)
        {
            // A zero vector means unset: sleepers remember their spawn position, others their
            // floored start cell, and a point that already exists survives.
            theEntity.ChaseReturnLocation = (theEntity.IsSleeper ? theEntity.SleeperSpawnPosition : new Vector3(Utils.Fastfloor(theEntity.position.x), Utils.Fastfloor(theEntity.position.y), (float)Utils.Fastfloor(theEntity.position.z)));
        }
        Legacy.PathFinderThread.Instance.FindPath(theEntity, entityTarget.GetPosition() + Vector3.up, theEntity.GetApproachSpeed(), this);
        // Zero lets the first Update request a new path at once, because the pre-decrement makes
        // it -1.
        pathfindTick = 0;
    }

    public override void Reset()
    {
        ChaseTime = 0f;
        entityTarget = null;
        isWithinHitDistance = false;
        steerDirectly = false;
        isFeeding = false;
        fallbackPathRequested = false;
        base.theEntity.IsEating = false;
        // Lowering myBlockTask's flag here ends the blocking task together with this one.
        base.theEntity.getNavigator().clearPathEntity();
        if (myBlockTask != null)
        {
            myBlockTask.bShouldRun = false;
        }
    }

    public override void Update()
    {
        // Set while walking home after giving up; approach pathing, looking at the target and
        // turning toward it in reach are then skipped.
        bool isChaseOver = false;
        if (base.theEntity.IsSleeper || MaxChaseTime > 0f)
        {
            if (!targetIsDead)
            {
                if (ChaseTime <= 0f)
                {
                    Legacy.PathEntity path = base.theEntity.getNavigator().getPath();
                    // The walk home is over: clearing ChaseReturnLocation makes Continue return
                    // false, and sleepers go back to their pose.
                    if (path == null || path.isFinished())
                    {
                        base.theEntity.ChaseReturnLocation = Vector3.zero;
                        if (base.theEntity.IsSleeper)
                        {
                            base.theEntity.ResumeSleeperPose();
                        }
                        return;
                    }
                    // Repaths toward the return point at wander speed every 10 or more Updates.
                    if (--pathfindTick <= 0)
                    {
                        pathfindTick = 10 + base.theEntity.GetRandom().Next(15);
                        Legacy.PathFinderThread.Instance.FindPath(base.theEntity, base.theEntity.ChaseReturnLocation, theEntity.GetWanderSpeed(), this);
                    }
                    isChaseOver = true;
                }
                else
                {
                    // At 0.05 per Update, a MaxChaseTime of 10 runs out after 200 Updates.
                    ChaseTime -= 0.05f;
                    if (ChaseTime <= 0f)
                    {
                        if (myBlockTask == null)
                        {
                            EAIBlockingTargetTask[] targetTasks = base.theEntity.GetTargetTasks<EAIBlockingTargetTask>();
                            if (targetTasks != null)
                            {
                                // Only the first blocking task returned is used.
                                myBlockTask = targetTasks[0];
                            }
                        }
                        if (myBlockTask != null)
                        {
                            myBlockTask.bShouldRun = true;
                        }
                        theEntity.SetLookPosition(Vector3.zero);
                        // At the moment of giving up the entity stops looking at the target, paths
                        // home at wander speed and plays the give-up sound.
                        pathfindTick = 10 + theEntity.GetRandom().Next(15);
                        Legacy.PathFinderThread.Instance.FindPath(base.theEntity, theEntity.ChaseReturnLocation, theEntity.GetWanderSpeed(), this);
                        isChaseOver = true;
                        theEntity.PlayGiveUpSound();
                    }
                }
            }
        }
        if (entityTarget == null)
        {
            return;
        }
        // Only the first action of the held item sets the reach.
        ItemAction itemAction = base.theEntity.inventory.holdingItem.Actions[0];
        // A dead target uses a fixed reach of 1.095; a missing first action gives zero reach.
        float attackRange = (targetIsDead ? 1.095f : ((itemAction == null) ? 0f : itemAction.Range));
        // The stop distance sits 0.25 inside the reach, e.g. a range of 1.5 gives 1.25 and a
        // squared limit of 1.5625.
        float moveDistance = attackRange - 0.25f;
        float moveDistanceSq = moveDistance * moveDistance;
        Vector3 moveToPos = GetMoveToLocation(moveDistance);
        // Distances are measured to the target's feet: its x and z with the bottom of its bounding
        // box.
        Vector3 targetPos = new Vector3(entityTarget.position.x, entityTarget.boundingBox.min.y, entityTarget.position.z);
        // For a body that has a biped pelvis, the entity walks to the pelvis instead.
        if (targetIsDead && entityTarget.emodel != null && entityTarget.emodel.bipedPelvisTransform != null)
        {
            moveToPos = entityTarget.emodel.bipedPelvisTransform.position;
        }
        // Set only while feeding and cleared only by Reset, so a feeding entity just keeps turning
        // to the body and repeating the bite sound.
        if (isFeeding)
        {
            if (!base.theEntity.bodyDamage.HasNoArmsAndLegs)
            {
                base.theEntity.RotateTo(targetPos.x, targetPos.y, targetPos.z, 30f, 30f);
            }
            // Task_Timeout never drops below zero; the bite sound repeats every
            // GetAttackTimeoutTicks Updates.
            Task_Timeout = Utils.FastMax(Task_Timeout - 1, 0);
            if (Task_Timeout <= 0)
            {
                base.theEntity.PlayOneShot("zombies_playerproximity_bite");
                Task_Timeout = base.theEntity.GetAttackTimeoutTicks();
            }
            return;
        }
        // Periodic approach request; it is skipped while walking home, in reach, going after a
        // dead target or steering directly.
        if (!isChaseOver && !isWithinHitDistance && --pathfindTick <= 0 && !targetIsDead && !steerDirectly)
        {
            pathfindTick = 10 + base.theEntity.GetRandom().Next(15);
            Legacy.PathFinderThread.Instance.FindPath(base.theEntity, moveToPos + Vector3.up, base.theEntity.GetApproachSpeed(), this);
        }
        // Climbing entities stop here, before any look, stop or attack handling.
        if (base.theEntity.Climbing)
        {
            return;
        }
        HasInFov = base.theEntity.CanSee(entityTarget);
        bool isPathDone = false;
        if (!isChaseOver)
        {
            Legacy.PathEntity path2 = base.theEntity.getNavigator().getPath();
            if (path2 == null || path2.isFinished())
            {
                isPathDone = true;
            }
        }
        float distanceSq = base.theEntity.GetDistanceSq(targetPos);
        if (distanceSq > moveDistanceSq)
        {
            // Out of range, the entity looks at the target's head only if it sees it, is still
            // chasing, has an unfinished path and is not breaking blocks.
            HasInFov = HasInFov && !isChaseOver && !isPathDone;
            base.theEntity.SetLookPosition((!HasInFov || base.theEntity.IsBreakingBlocks) ? Vector3.zero : entityTarget.getHeadPosition());
            isWithinHitDistance = false;
            base.theEntity.IsEating = false;
            // When the navigator has no path and is not planning one, the first such Update
            // requests a path and sets fallbackPathRequested.
            if (!isChaseOver && base.theEntity.getNavigator().noPathAndNotPlanningOne())
            {
                steerDirectly = fallbackPathRequested;
                // If the next Update still finds no path, the entity moves straight at moveToPos
                // while pathfindTick counts down (with no limit for a dead target), provided its
                // height is within 1.5 of the target's feet.
                if (steerDirectly && (--pathfindTick > 0 || targetIsDead) && Mathf.Abs(base.theEntity.GetPosition().y - targetPos.y) < 1.5f)
                {
                    base.theEntity.getMoveHelper().setMoveTo(moveToPos, theEntity.GetApproachSpeed());
                    return;
                }
                pathfindTick = 10 + base.theEntity.GetRandom().Next(15);
                Legacy.PathFinderThread.Instance.FindPath(base.theEntity, moveToPos + Vector3.up, base.theEntity.GetApproachSpeed(), this);
                fallbackPathRequested = true;
            }
        }
        else
        {
            // In reach, the block-breaking, door-breaking and eating flags are cleared every
            // Update.
            isWithinHitDistance = true;
            base.theEntity.IsBreakingBlocks = false;
            base.theEntity.IsBreakingDoors = false;
            base.theEntity.IsEating = false;
            // A moving player target does not make the entity stop, so it keeps following its
            // path.
            if (!(entityTarget is EntityPlayer) || !entityTarget.moving)
            {
                if (distanceSq <= moveDistanceSq)
                {
                    base.theEntity.getNavigator().clearPathEntity();
                    base.theEntity.getMoveHelper().stop();
                    isPathDone = true;
                    if (!isChaseOver)
                    {
                        base.theEntity.SetLookPosition(HasInFov ? entityTarget.getHeadPosition() : Vector3.zero);
                        if (!base.theEntity.bodyDamage.HasNoArmsAndLegs)
                        {
                            base.theEntity.RotateTo(targetPos.x, targetPos.y, targetPos.z, 30f, 30f);
                        }
                    }
                }
            }
            if (targetIsDead)
            {
                // Feeding starts only once the entity has stopped and has a model with an avatar
                // controller; later Updates return early in the isFeeding branch.
                if (isPathDone && base.theEntity.emodel != null && base.theEntity.emodel.avatarController != null)
                {
                    base.theEntity.IsEating = true;
                    isFeeding = true;
                    Task_Timeout = base.theEntity.GetAttackTimeoutTicks();
                    base.theEntity.PlayOneShot("zombies_playerproximity_bite");
                }
                if (isFeeding)
                {
                    Task_Timeout = Utils.FastMax(Task_Timeout - 1, 0);
                    if (Task_Timeout <= 0)
                    {
                        base.theEntity.PlayOneShot("zombies_playerproximity_bite");
                        Task_Timeout = base.theEntity.GetAttackTimeoutTicks();
                    }
                }
            }
            else
            {
                // The entity attacks only when GetTargetIfAttackedNow reports this same target.
                Entity targetIfAttackedNow = base.theEntity.GetTargetIfAttackedNow();
                if (targetIfAttackedNow != entityTarget)
                {
                    return;
                }
                // Damage in either direction refills the chase budget and lowers the blocking
                // task; both damage markers are cleared so the same hit is not counted again.
                bool wasDamaged = base.theEntity.GetDamagedTarget() == entityTarget || (entityTarget != null && entityTarget.GetDamagedTarget() == base.theEntity);
                if (wasDamaged)
                {
                    ChaseTime = (base.theEntity.IsSleeper ? SleeperChaseTime : MaxChaseTime);
                    if (myBlockTask != null)
                    {
                        myBlockTask.bShouldRun = false;
                    }
                    base.theEntity.ClearDamagedTarget();
                    if (entityTarget)
                    {
                        entityTarget.ClearDamagedTarget();
                    }
                }
                Task_Timeout = Utils.FastMax(Task_Timeout - 1, 0);
                if (Task_Timeout <= 0)
                {
                    // Attacking lifts the sleeper's sound suppression.
                    theEntity.SleeperSupressLivingSounds = false;
                    // Attack(false) is tried first; only if it returns true is the timeout
                    // refilled and Attack(true) called.
                    bool attackStarted = base.theEntity.Attack(false);
                    if (attackStarted)
                    {
                        Task_Timeout = base.theEntity.GetAttackTimeoutTicks();
                        base.theEntity.Attack(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the point on the horizontal line from the entity to the target's feet that lies
    /// maxDist short of the target. Example: with the entity at x 0, the target at x 10 and maxDist
    /// 1.25, the offset of length 10 is scaled to 1.25, so the result is x 8.75. An entity already
    /// closer than maxDist gets its own x and z back.
    /// </summary>
    private Vector3 GetMoveToLocation(float maxDist)
    {
        Vector3 targetPos = new Vector3(entityTarget.position.x, entityTarget.boundingBox.min.y, entityTarget.position.z);
        // Both points use the target's foot height, so the offset is horizontal.
        Vector3 entityPos = new Vector3(theEntity.position.x, entityTarget.boundingBox.min.y, theEntity.position.z);
        Vector3 offset = targetPos - entityPos;
        // An entity directly above or below the target leaves a zero offset, and the result is the
        // target's feet.
        if (offset.x != 0f || offset.z != 0f)
        {
            offset.y = 0f;
            if (offset.magnitude > maxDist)
            {
                offset = offset.normalized * maxDist;
            }
        }
        return targetPos - offset;
    }

    /// <summary>
    /// Debug text: the base text, the target's name and whether the target was last in sight.
    /// </summary>
    public override string ToString()
    {
        return string.Concat(new string[]
        {
            base.ToString(),
            " target: ",
            (entityTarget != null) ? entityTarget.EntityName : "null",
            " sight: ",
            HasInFov ? "yes" : "no"
        });
    }
}
