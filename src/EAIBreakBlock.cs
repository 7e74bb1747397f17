/*
 * Makes a stalled entity attack the block in its way toward its target. CanExecute waits until the
 * entity stands still on the ground with no usable path. After a 30-call cooldown it probes nearby
 * cells with CanAttackBlocks along the yaw toward the target. When it finds a blocking cell, the
 * entity turns to that yaw and Update swings once every 26 Updates at the pitch chosen for that
 * cell, while Continue rechecks through CanExecute between swings. IsPathUsageBlocked judges
 * whether a path ends too far from the target.
 */
using System;
using UnityEngine;

public class EAIBreakBlock : EAIBase
{
    private int attackTimeoutTicks;

    private int AttackTimeout;

    private int attackCounter;

    /// <summary>
    /// Pitch written to rotation.x before a swing: 0 for a cell at head height, -45 or -65 for
    /// cells at foot height.
    /// </summary>
    private float attackAngle;

    /// <summary>
    /// Updates left before the next swing; while it is positive, Continue keeps the task alive
    /// without rechecking.
    /// </summary>
    private int hackAIDelay;

    private BlockValue breakTarget;

    private Vector3i breakAtPos;

    /// <summary>
    /// CanExecute calls left before the next block probe.
    /// </summary>
    private int noBreakBlockTimeout;

    public EAIBreakBlock()
    {
        MutexBits = 8;
        noBreakBlockTimeout = 30;
    }

    private static bool IsMovementBlocked(EntityAlive entity, int x, int y, int z, out BlockValue blockValue)
    {
        blockValue = entity.world.GetBlock(x, y, z);
        // A cell counts as blocked when its block type's IsMovementBlocked says so, with no
        // particular face.
        return Block.list[blockValue.type].IsMovementBlocked(entity.world, new Vector3i(x, y, z), blockValue, BlockFace.None);
    }

    /// <summary>
    /// Probes along the yaw toward the attack target, or toward GetTargetPos when there is none.
    /// </summary>
    public static bool CanAttackBlocks(EntityAlive theEntity)
    {
        float attackAngle;
        Vector3i attackAddPos;
        BlockValue attackBlockValue;
        return CanAttackBlocks(theEntity, GetTargetYaw(theEntity), out attackAngle, out attackAddPos, out attackBlockValue);
    }

    /// <summary>
    /// Probes cells in a fixed order and stops at the first blocked one, returning true with its
    /// offset, pitch and block; on false the outs hold the last probe. The order is: above the
    /// entity, its own cell, then one and two cells ahead at head and foot height, then steps along
    /// x alone and along z alone.
    /// </summary>
    public static bool CanAttackBlocks(EntityAlive theEntity, float yawAngle, out float attackAngle, out Vector3i attackAddPos, out BlockValue attackBlockValue)
    {
        int x = Utils.Fastfloor(theEntity.position.x);
        // The 0.5 lift makes feet in the upper half of a cell count as the cell above, e.g. y 3.6
        // gives 4.
        int y = Utils.Fastfloor(theEntity.position.y + 0.5f);
        int z = Utils.Fastfloor(theEntity.position.z);
        attackAddPos = new Vector3i(0, 1, 0);
        bool blocked = IsMovementBlocked(theEntity, x, y + 1, z, out attackBlockValue);
        attackAngle = 0f;
        if (!blocked)
        {
            attackAddPos = new Vector3i(0, 0, 0);
            blocked = IsMovementBlocked(theEntity, x, y, z, out attackBlockValue);
            attackAngle = -65f;
        }
        if (!blocked)
        {
            int stepX = 0;
            int stepZ = 0;
            // 0.0175 converts degrees to radians, and the π shift makes forwardX the sine and
            // forwardZ the cosine of the yaw. For a yaw of 90, forwardX is about 1 and forwardZ
            // about 0, so stepX is 1 and stepZ is 0.
            float forwardX = 0f - Mathf.Sin(yawAngle * 0.0175f - (float)Math.PI);
            float forwardZ = 0f - Mathf.Cos(yawAngle * 0.0175f - (float)Math.PI);
            // A component under 0.1 gives no step on that axis, so a yaw within about 5.7 degrees
            // of an axis steps on one axis only, and any other yaw steps on both.
            if (Mathf.Abs(forwardX) > 0.1f)
            {
                stepX = (int)Mathf.Sign(forwardX);
            }
            if (Mathf.Abs(forwardZ) > 0.1f)
            {
                stepZ = (int)Mathf.Sign(forwardZ);
            }
            attackAddPos = new Vector3i(stepX, 1, stepZ);
            blocked = IsMovementBlocked(theEntity, x + stepX, y + 1, z + stepZ, out attackBlockValue);
            attackAngle = 0f;
            if (!blocked)
            {
                attackAddPos = new Vector3i(stepX, 0, stepZ);
                blocked = IsMovementBlocked(theEntity, x + stepX, y, z + stepZ, out attackBlockValue);
                attackAngle = -45f;
            }
            if (!blocked)
            {
                attackAddPos = new Vector3i(2 * stepX, 1, 2 * stepZ);
                blocked = IsMovementBlocked(theEntity, x + 2 * stepX, y + 1, z + 2 * stepZ, out attackBlockValue);
                attackAngle = 0f;
            }
            if (!blocked)
            {
                attackAddPos = new Vector3i(2 * stepX, 0, 2 * stepZ);
                blocked = IsMovementBlocked(theEntity, x + 2 * stepX, y, z + 2 * stepZ, out attackBlockValue);
                attackAngle = -45f;
            }
            if (!blocked)
            {
                attackAddPos = new Vector3i(stepX, 0, 0);
                blocked = IsMovementBlocked(theEntity, x + stepX, y, z, out attackBlockValue);
                attackAngle = -45f;
            }
            if (!blocked)
            {
                attackAddPos = new Vector3i(2 * stepX, 1, 0);
                blocked = IsMovementBlocked(theEntity, x + 2 * stepX, y + 1, z, out attackBlockValue);
                attackAngle = 0f;
            }
            if (!blocked)
            {
                attackAddPos = new Vector3i(0, 0, stepZ);
                blocked = IsMovementBlocked(theEntity, x, y, z + stepZ, out attackBlockValue);
                attackAngle = -45f;
            }
            if (!blocked)
            {
                attackAddPos = new Vector3i(0, 1, 2 * stepZ);
                blocked = IsMovementBlocked(theEntity, x, y + 1, z + 2 * stepZ, out attackBlockValue);
                attackAngle = 0f;
            }
        }
        return blocked;
    }

    private static float GetTargetYaw(EntityAlive entity)
    {
        if (entity.GetAttackTarget() != null)
        {
            return entity.YawForTarget(entity.GetAttackTarget());
        }
        return entity.YawForTarget(GetTargetPos(entity));
    }

    public override bool CanExecute()
    {
        // Stunned, jumping, target-less or airborne entities never probe.
        if (theEntity.bodyDamage.CurrentStun != EnumEntityStunType.None)
        {
            return false;
        }
        if (theEntity.jumpTicks > 0)
        {
            return false;
        }
        if (!EntityHasTarget(theEntity))
        {
            return false;
        }
        if (!theEntity.onGround)
        {
            return false;
        }
        Legacy.PathEntity path = theEntity.getNavigator().getPath();
        // An entity still moving along a path is not stuck unless it is pressed against something.
        if (path != null && !path.isFinished() && !theEntity.isCollidedHorizontally)
        {
            return false;
        }
        // A squared horizontal motion above 0.01, that is a speed above 0.1, also counts as still
        // moving.
        if (theEntity.motion.x * theEntity.motion.x + theEntity.motion.z * theEntity.motion.z > 0.01f)
        {
            return false;
        }
        // Between probes, 30 calls return false; a failed probe starts the cooldown over.
        if (noBreakBlockTimeout > 0)
        {
            noBreakBlockTimeout--;
            return false;
        }
        noBreakBlockTimeout = 30;
        float yaw = GetTargetYaw(theEntity);
        bool canAttack = CanAttackBlocks(theEntity, yaw, out attackAngle, out breakAtPos, out breakTarget);
        if (canAttack)
        {
            // Zero lets Continue's recheck probe again at once while the block still stands.
            noBreakBlockTimeout = 0;
            theEntity.SeekYaw(yaw, 0f, false);
        }
        return canAttack;
    }

    public override bool Continue()
    {
        if (theEntity.bodyDamage.CurrentStun != EnumEntityStunType.None)
        {
            return false;
        }
        if (theEntity.onGround)
        {
            // Between swings the task runs on; once the delay has run out, the whole CanExecute
            // check is repeated, so a broken block or a move ends it.
            if (hackAIDelay <= 0)
            {
                return CanExecute();
            }
            return true;
        }
        return false;
    }

    public override void Update()
    {
        if (hackAIDelay > 0)
        {
            hackAIDelay--;
            return;
        }
        // After a swing the task waits 25 Updates, so there is one swing per 26 Updates; the first
        // Update swings at once.
        hackAIDelay = 25;
        theEntity.SetLookPosition(Vector3.zero);
        theEntity.rotation.x = attackAngle;
        theEntity.IsBreakingBlocks = true;
        theEntity.Attack(false);
        theEntity.Attack(true);
    }

    public override bool IsPathUsageBlocked(Legacy.PathEntity _path)
    {
        // Paths are judged only while the entity has a target.
        if (!EntityHasTarget(theEntity))
        {
            return false;
        }
        Vector3 targetPos = GetTargetPos(theEntity);
        Vector3i blockPos = World.worldToBlockPos(targetPos);
        float distanceSq = _path.getFinalPathPoint().GetDistanceSq(blockPos.x, blockPos.y, blockPos.z);
        // A path that ends within about 1.45 units of the target's block is always usable.
        if (distanceSq < 2.1f)
        {
            return false;
        }
        float distanceSq2 = theEntity.GetDistanceSq(targetPos);
        // With no attack target, or at 16 units or more from the target, a path is blocked only
        // when it ends farther from the target than the entity already is; a nearby attack target
        // blocks every path that ends short of it.
        if (theEntity.GetAttackTarget() == null || theEntity.GetDistanceSq(targetPos) >= 256f)
        {
            return distanceSq > distanceSq2;
        }
        return true;
    }

    public override void Reset()
    {
        // Reset restarts the full 30-call cooldown.
        noBreakBlockTimeout = 30;
        theEntity.IsBreakingBlocks = false;
    }

    public override string ToString()
    {
        return base.ToString() + " block=" + breakAtPos + " type=" + breakTarget;
    }
}
