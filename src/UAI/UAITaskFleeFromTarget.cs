using Legacy;
using UnityEngine;

namespace UAI
{
	/// <summary>
	/// Runs away from an entity, then makes wherever it stops its new home.
	/// </summary>
	public class UAITaskFleeFromTarget : UAITaskBase
	{
		private float distance;

		protected override void initializeParameters()
		{
			base.initializeParameters();
			// Task parameters are read ignoring case (UAIFromXml), so "Distance" and "distance" both
			// set it. Without the key the distance stays 0.
			if (this.Parameters.ContainsKey("Distance"))
			{
				this.distance = Utils.ParseFloat(this.Parameters["Distance"]);
			}
		}

		public override void Start(Context _context)
		{
			base.Start(_context);
			EntityAlive entityAlive = UAIUtils.ConvertToEntityAlive(_context.ActionData.Target);
			if (entityAlive != null)
			{
				// The home is detached first, and a new home area of radius 10 is set on arrival.
				_context.Self.detachHome();
				PathFinderThread.Instance.FindPath(_context.Self, RandomPositionGenerator.CalcAway(_context.Self, (int)this.distance, (int)this.distance, entityAlive.position), _context.Self.GetPanicSpeed(), null);
			}
			else
			{
				// Nothing to flee from: the task fails and stops, leaving the home as it is.
				_context.ActionData.Failed = true;
				this.Stop(_context);
			}
		}

		public override void Update(Context _context)
		{
			base.Update(_context);
			if (_context.Self.getNavigator().noPathAndNotPlanningOne())
			{
				_context.Self.setHomeArea(new Vector3i(_context.Self.position), 10);
				this.Stop(_context);
			}
		}
	}
}
