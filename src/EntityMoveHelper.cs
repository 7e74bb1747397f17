/*
 * Steers an entity toward a target set through one of the setMoveTo overloads and applies it on
 * the next onUpdateMoveHelper call. Each setMoveTo records the target, speed and yaw mode, arms a
 * ten-tick move window and sets a pending flag. The update consumes that flag once, turns the
 * entity, sets forward speed and may request a jump through the entity's jump helper. When the
 * window runs out with no new target, forward movement is zeroed, and stop clears both the window
 * and the pending update.
 */
using UnityEngine;
using Legacy;
using System;

public class EntityMoveHelper
{
    private EntityAlive entity;
    private Vector3 targetPos;
    private float speed, yaw;
    private int moveTicks;
    private bool isClimbing, seekTargetYaw, needsJump, isUpdatePending;

    public EntityMoveHelper(EntityAlive _entity)
    {
        this.moveTicks = 0;
        this.isClimbing = false;
        this.needsJump = false;
        this.isUpdatePending = false;
        entity = _entity;
        targetPos = _entity.position;
    }

    public void setMoveTo(float _x, float _y, float _z, float _speed)
    {
        targetPos = new Vector3(_x, _y, _z);
        this.needsJump = false;
        speed = _speed;
        this.isClimbing = false;
        this.seekTargetYaw = true;
        this.moveTicks = 10;
        this.isUpdatePending = true;
    }

    public void setMoveTo(Vector3 _pos, float _speed)
    {
        targetPos = _pos;
        this.needsJump = false;
        speed = _speed;
        this.isClimbing = false;
        this.seekTargetYaw = true;
        this.moveTicks = 10;
        this.isUpdatePending = true;
    }

    /// <summary>
    /// Path points supply an adjusted target, and force a jump when their vertical shift exceeds
    /// the step height. Climbing is set only while the entity is still below the target, and the
    /// point's own yaw is used when shouldYaw is set.
    /// </summary>
    public void setMoveTo(PathPoint point, float _speed)
    {
        targetPos = point.AdjustedPositionForEntity(entity);
        needsJump = point.blockShiftModifier.y > entity.stepHeight;
        speed = _speed;
        this.isClimbing = point.isClimb && entity.boundingBox.min.y < targetPos.y;
        seekTargetYaw = !point.shouldYaw;
        yaw = point.yaw;
        moveTicks = 10;
        isUpdatePending = true;
    }

    public void stop()
    {
        moveTicks = 0;
        entity.setMoveForward(0.0f);
        entity.motion = new Vector3(0.0f, entity.motion.y, 0.0f);
        this.isUpdatePending = false;
    }

    public void onUpdateMoveHelper()
    {
        // The window counts down on every call, even with nothing pending, so forward motion stops
        // on the tenth call after the last setMoveTo unless a new target arrives.
        if (--moveTicks <= 0)
        {
            moveTicks = 0;
            entity.setMoveForward(0.0f);
        }
        if (!isUpdatePending)
        {
            return;
        }

        isUpdatePending = false;

        // Feet height is rounded, so a box bottom of 3.6 gives Fastfloor(4.1) = 4, and dy is
        // measured from that level.
        int floorY = Utils.Fastfloor(entity.boundingBox.min.y + 0.5);
        double dx = targetPos.x - entity.position.x;
        double dz = targetPos.z - entity.position.z;
        double dy = (double)targetPos.y - (double)floorY;
        double distanceSq = dx * dx + dy * dy + dz * dz;
        // Below a squared distance of about 1e-5, which is roughly 0.003 units, the target counts
        // as reached.
        if (distanceSq < 0.000009999999747378752)
        {
            entity.setMoveForward(0.0f);
            return;
        }
        if (entity.sleepingOrWakingUp || entity.bodyDamage.HasNoArmsAndLegs || !entity.bodyDamage.CurrentStun.CanMove())
        {
            entity.setMoveForward(0.0f);
            return;
        }
        float toBeFacedYaw;
        if (seekTargetYaw)
        {
            // The angle is converted to degrees, negated and offset by 90. For example, a target
            // straight along +z (dx 0, dz 1) gives -90 + 90 = 0.
            toBeFacedYaw = (float)(-Math.Atan2(dz, dx) * 180.0 / Math.PI) + 90f;
            entity.SeekYaw(toBeFacedYaw, 0.0f, false);
        }
        else
            entity.SeekYaw(yaw, 0.0f, false);
        // While hasBeenAttackedTime is positive the speed is zero, so the entity still turns but
        // does not advance.
        entity.setMoveForwardWithModifier(entity.hasBeenAttackedTime <= 0 ? speed : 0.0f, isClimbing);
        double horizontalDistanceSq = dx * dx + dz * dz;
        // A jump is considered only when not climbing and the target is more than a step but under
        // 1.2 units higher. It must also be within about 1.43 units horizontally, which is sqrt
        // 2.05.
        if (!isClimbing && dy > entity.stepHeight && dy < 1.2000000476837158f && horizontalDistanceSq < 2.05)
        {
            if (entity.CanEntityJump())
            {
                Vector3i blockPos = new Vector3i(Utils.Fastfloor(targetPos.x), Utils.Fastfloor(targetPos.y - 1f), Utils.Fastfloor(targetPos.z));
                BlockValue blockValue = entity.world.GetBlock(blockPos.x, blockPos.y, blockPos.z);
                Block block = Block.list[blockValue.type];
                float currentHeight = block.MinStepHeight(blockPos, blockValue, entity.GetPosition());
                bool higherThanStep = currentHeight > entity.stepHeight || dy - (double)currentHeight > entity.stepHeight;
                bool isMovementBlocked = block.IsMovementBlocked(entity.world, blockPos, blockValue, BlockFace.None);
                bool touchingSteepWall = entity.wallSurface.normal != Vector3.zero && (double)entity.wallSurface.normal.y < 0.8;
                bool movementStalled = (double)entity.projectedMove < 0.30000001192092896;
                // The entity must also press against a wall with normal.y under 0.8, have a
                // projected move under 0.3, and have room overhead. It then halts forward motion
                // and requests the jump only once jumpTicks has run out.
                if ((higherThanStep && isMovementBlocked || needsJump) && (touchingSteepWall && movementStalled && CheckNothingAboveHead()))
                {
                    entity.setMoveForward(0.0f);
                    if (entity.jumpTicks <= 0)
                        entity.getJumpHelper().setJumping();
                }
            }
        }
    }

    private bool CheckNothingAboveHead()
    {
        // Probes headroom by moving the controller one unit up and then restoring its position.
        // Bit 2 is CollisionFlags.Above, so any hit overhead returns false, and with no controller
        // the check passes.
        if (entity.m_characterController != null) //for entities with no cCrtl this is null!
        {
            Vector3 position = entity.m_characterController.transform.position;
            CollisionFlags collisionFlags = entity.m_characterController.Move(Vector3.up);
            entity.m_characterController.transform.position = position;
            return ((uint)collisionFlags & 2u) == 0;
        }
        return true;
    }
}
