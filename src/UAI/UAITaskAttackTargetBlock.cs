/*
 * Makes an entity attack a block position taken from the action target. Start faces the position
 * and loads the attack cooldown. Each Update counts the cooldown down by one; at 0 it faces the
 * position again, attacks, and stops the task once an attack succeeds. A target that is not a
 * Vector3 stops the task.
 */
using UnityEngine;

namespace UAI
{
	public class UAITaskAttackTargetBlock : UAITaskBase
	{
		protected override void initializeParameters()
		{
			base.initializeParameters();
		}

		public override void Start(Context _context)
		{
			base.Start(_context);
			if (_context.ActionData.Target.GetType() == typeof(Vector3))
			{
				this.attackTimeout = _context.Self.GetAttackTimeoutTicks();
				Vector3 vector = (Vector3)_context.ActionData.Target;
				EntityAlive self = _context.Self;
				// The entity looks at the position only if it can see it; otherwise the look
				// position is set to zero.
				Vector3 lookPosition = (!_context.Self.CanSee(vector)) ? Vector3.zero : vector;
				self.SetLookPosition(lookPosition);
				if (!_context.Self.bodyDamage.HasNoArmsAndLegs)
				{
					_context.Self.RotateTo(vector.x, vector.y, vector.z, 30f, 30f);
				}
			}
			else
			{
				this.Stop(_context);
			}
		}

		public override void Update(Context _context)
		{
			base.Update(_context);
			if (_context.ActionData.Target.GetType() == typeof(Vector3))
			{
				Vector3 vector = (Vector3)_context.ActionData.Target;
				// FastMax keeps the cooldown from going below 0; for example, 1 becomes 0 and the
				// attack happens on this same call.
				this.attackTimeout = Utils.FastMax(this.attackTimeout - 1, 0);
				if (this.attackTimeout > 0)
				{
					return;
				}
				_context.Self.SetLookPosition(vector);
				if (!_context.Self.bodyDamage.HasNoArmsAndLegs)
				{
					_context.Self.RotateTo(vector.x, vector.y, vector.z, 30f, 30f);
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
