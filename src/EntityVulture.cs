/*
 * Runs a flying creature's AI each tick. It picks waypoints to wander or head home and nudges its
 * motion toward the current one. It also acquires or drops a revenge target, faces that target or
 * its flight direction, and attacks at close range. Waypoints change only while no attack timeout
 * runs, and attackTimeoutTicksLeft, courseChangeCooldown and numTicksToChaseTarget spread these
 * steps across ticks.
 */
using UnityEngine;

public class EntityVulture : EntityHornet
{
  private const float MIN_FLY_SPEED = 0.25f;
  private const float ROTATE_YAW_SPEED = 10f;
  private const float RANGE = 80f;
	
  private int courseChangeCooldown;
  private Vector3 targetedPosition;
  private bool headingHome;
  private int numTicksToChaseTarget;
  private int attackTimeoutTicksLeft;
	
  public EntityVulture()
  {
  }

  protected override void updateTasks()
  {
    // The whole tick is skipped when a debug setting freezes enemies or the game state stat equals
    // 2.
    if (GamePrefs.GetBool(EnumGamePrefs.DebugStopEnemiesMoving) || GameStats.GetInt(EnumGameStats.GameState) == 2)
    {
      return;
    }
    this.GetEntitySenses().ClearIfExpired();

    if (attackTimeoutTicksLeft > 0)
    {
      attackTimeoutTicksLeft--;
    }

    // Handle Movement
    if (this.attackTimeoutTicksLeft <= 0)
    {
      Vector3 difference = this.targetedPosition - this.position;
      float magnitude = difference.sqrMagnitude;
      // Squared distances: a new waypoint is picked within 1 unit or beyond RANGE (80) units
      // (80*80 = 6400).
      if (magnitude < 1.0f || magnitude > RANGE * RANGE)
      {
        // Outside home range it aims at a point toward home. A zero result from CalcTowards counts
        // as no result and keeps the old waypoint.
        if (!this.isWithinHomeDistanceCurrentPosition())
        {
          Vector3 targetPos = RandomPositionGenerator.CalcTowards(this, 2*this.getMaximumHomeDistance(), 2*this.getMaximumHomeDistance(), getHomePosition().position.ToVector3());
          if (!targetPos.Equals(Vector3.zero))
          {
            this.targetedPosition = targetPos;
            this.headingHome = true;
          }
        }
        else
        {
          this.headingHome = false;
          // Within 80 units of a revenge target, half the time it aims one unit above the target.
          // Otherwise it picks a random offset of up to 16 units on each axis.
          if (this.GetRevengeTarget() != null && this.GetRevengeTarget().GetDistanceSq(this) < RANGE*RANGE && Random.value <= 0.5f)
          {
            this.targetedPosition = this.GetRevengeTarget().GetPosition() + Vector3.up;
          }
          else
          {
            this.targetedPosition = this.GetPosition() + new Vector3((float) ((this.rand.NextDouble() * 2.0 - 1.0) * 16.0), (float) ((this.rand.NextDouble() * 2.0 - 1.0) * 16.0), (float) ((this.rand.NextDouble() * 2.0 - 1.0) * 16.0));
          }

          // Raises the waypoint one block at a time until it reaches air, giving up after 256
          // steps.
          int i = 255;
          while (world.GetBlock(new Vector3i(this.targetedPosition)).type != BlockValue.Air.type)
          {
            ++this.targetedPosition.y;
            if (--i < 0)
              break;
          }
        }
        // The height cap of 250 applies to homeward waypoints as well.
        this.targetedPosition.y = Mathf.Min(this.targetedPosition.y, (float)250.0);
      }
      // Post-decrement means the course changes once the cooldown is already zero or below. The 2
      // to 6 added then lands on the decremented value, so 0 becomes -1 and then 1 to 5.
      if (this.courseChangeCooldown-- <= 0)
      {
        this.courseChangeCooldown += this.rand.Next(5) + 2;
        // isCourseTraversable reassigns magnitude, which then serves as the divisor. A blocked
        // course collapses the waypoint onto the current position, and that forces a new pick on
        // the next tick.
        if (this.isCourseTraversable(this.targetedPosition, out magnitude))
        {
          this.motion += difference / magnitude * 0.1f;
        }
        else
        {
          this.targetedPosition = this.GetPosition();
        }
      }
    }

    if (this.GetRevengeTarget() != null)
    {
      if (GetRevengeTarget().IsDead())
      {
        SetRevengeTarget(null);
      }
    }

    // The chase countdown runs only while a target exists, so retargeting happens when there is
    // none or after 20 ticks. It picks the closest player within 80 units who is visible and in
    // water below 0.5.
    if (this.GetRevengeTarget() == null || this.numTicksToChaseTarget-- <= 0)
    {
      EntityPlayer closestPlayer = world.GetClosestPlayer(this, RANGE, false);
      if (this.CanSee(closestPlayer) && closestPlayer.GetWaterLevel() < 0.5f)
      {
        this.SetRevengeTarget(closestPlayer);
      }

      if (this.GetRevengeTarget() != null)
      {
        this.numTicksToChaseTarget = 20;
      }
    }

    float distanceSq = 0.0f;
    float toBeFacedYaw;
    if (!this.headingHome)
    {
      if (this.GetRevengeTarget() != null && (distanceSq = this.GetRevengeTarget().GetDistanceSq(this)) < RANGE*RANGE)
      {
        float dx = GetRevengeTarget().position.x - position.x;
        float dz = GetRevengeTarget().position.z - position.z;
        // Within sqrt(5) ≈ 2.24 units it faces the target directly. Farther away it faces its
        // flight direction and keeps at least MIN_FLY_SPEED. 57.29578 converts radians to
        // degrees.
        if (distanceSq < 5f)
          toBeFacedYaw = Mathf.Atan2(dx, dz) * 57.29578f;
        else
        {
          toBeFacedYaw = Mathf.Atan2(this.motion.x, this.motion.z) * 57.29578f;
          if ((double) this.motion.magnitude < MIN_FLY_SPEED)
            this.motion = this.motion.normalized * MIN_FLY_SPEED;
        }
        // An attack needs no running timeout, a distance under sqrt(2.8) ≈ 1.67 units, and a
        // height between the target's position and 0.25 below its head. The timeout is armed and
        // Attack(true) called only when Attack(false) succeeds.
        if (this.attackTimeoutTicksLeft <= 0 && distanceSq < 2.8f && this.position.y >= this.GetRevengeTarget().position.y && this.position.y <= this.GetRevengeTarget().getHeadPosition().y - 0.25f && this.Attack(false))
        {
          this.attackTimeoutTicksLeft = this.GetAttackTimeoutTicks();
          this.Attack(true);
        }
      }
      else
        toBeFacedYaw = Mathf.Atan2(this.motion.x, this.motion.z) * 57.29578f;
    }
    else
      toBeFacedYaw = Mathf.Atan2(this.motion.x, this.motion.z) * 57.29578f;
    // Passes ROTATE_YAW_SPEED (10) to UpdateRotation to move rotation.y toward the chosen heading.
    this.rotation.y = EntityAlive.UpdateRotation(this.rotation.y, toBeFacedYaw, ROTATE_YAW_SPEED);
  }
}
