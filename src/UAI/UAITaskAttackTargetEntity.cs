/*
 * Makes an entity attack another entity. Start and every Update aim the look at the target's head
 * when it is visible, or at zero otherwise, and turn toward the target unless the body has no arms
 * and legs. Update counts the attack cooldown down by one per call, attacks at 0 and ends the task
 * after a successful attack. A target that is not an EntityAlive stops the task.
 */
using UnityEngine;

namespace UAI
{
	public class UAITaskAttackTargetEntity : UAITaskBase
	{
		protected override void initializeParameters()
		{
			base.initializeParameters();
		}

		public override void Start(Context _context)
		{
			base.Start(_context);
			EntityAlive entityAlive = UAIUtils.ConvertToEntityAlive(_context.ActionData.Target);
			if (entityAlive != null)
			{
				EntityAlive self = _context.Self;
				Vector3 lookPosition = (!_context.Self.CanSee(entityAlive)) ? Vector3.zero : entityAlive.getHeadPosition();
				self.SetLookPosition(lookPosition);
				if (!_context.Self.bodyDamage.HasNoArmsAndLegs)
				{
					_context.Self.RotateTo(entityAlive.position.x, entityAlive.position.y, entityAlive.position.z, 30f, 30f);
				}
				this.attackTimeout = _context.Self.GetAttackTimeoutTicks();
			}
			else
			{
				this.Stop(_context);
			}
		}

		public override void Update(Context _context)
		{
			base.Update(_context);
			EntityAlive entityAlive = UAIUtils.ConvertToEntityAlive(_context.ActionData.Target);
			if (entityAlive != null)
			{
				EntityAlive self = _context.Self;
				Vector3 lookPosition = (!_context.Self.CanSee(entityAlive)) ? Vector3.zero : entityAlive.getHeadPosition();
				self.SetLookPosition(lookPosition);
				if (!_context.Self.bodyDamage.HasNoArmsAndLegs)
				{
					_context.Self.RotateTo(entityAlive, 30f, 30f);
				}
				// The cooldown never goes below 0; for example, a timeout of 1 becomes 0 here, and
				// the attack is tried on this same call.
				this.attackTimeout = Utils.FastMax(this.attackTimeout - 1, 0);
				if (this.attackTimeout > 0)
				{
					return;
				}
				if (_context.Self.Attack(false))
				{
					this.attackTimeout = _context.Self.GetAttackTimeoutTicks();
					bool flag = _context.Self.Attack(true);
					this.Stop(_context);
				}
			}
			else
			{
				this.Stop(_context);
			}
		}

		public int attackTimeout;
	}
}
