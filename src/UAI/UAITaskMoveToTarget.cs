/*
 * Sends an entity toward an entity or a Vector3 target by pathing to a random spot near it, within
 * the distance parameter. The task stops once the navigator has no path and is not planning one.
 * The distance, run and shouldBreakWalls parameters are read once from the task attributes.
 */
using Legacy;
using UnityEngine;

namespace UAI
{
	public class UAITaskMoveToTarget : UAITaskBase
	{
		protected override void initializeParameters()
		{
			base.initializeParameters();
			if (this.Parameters.ContainsKey("distance"))
			{
				this.distance = Utils.ParseFloat(this.Parameters["distance"]);
			}
			if (this.Parameters.ContainsKey("run"))
			{
				// bool.Parse accepts only "true" or "false", ignoring case, and throws on any
				// other text.
				this.run = bool.Parse(this.Parameters["run"]);
			}
			if (this.Parameters.ContainsKey("shouldBreakWalls"))
			{
				this.shouldBreakWalls = bool.Parse(this.Parameters["shouldBreakWalls"]);
			}
		}

		public override void Start(Context _context)
		{
			base.Start(_context);
			EntityAlive entityAlive = UAIUtils.ConvertToEntityAlive(_context.ActionData.Target);
			if (entityAlive != null)
			{
				if (this.shouldBreakWalls)
				{
					_context.Self.getNavigator().setBreakDoors(true);
				}
				// Speed is panic speed when run is set; otherwise approach speed if the entity is
				// alert, else wander speed.
				PathFinderThread.Instance.FindPath(_context.Self, RandomPositionGenerator.CalcNear(_context.Self, entityAlive.position, (int)this.distance, (int)this.distance), (!this.run) ? (_context.Self.IsAlert ? _context.Self.GetApproachSpeed() : _context.Self.GetWanderSpeed()) : _context.Self.GetPanicSpeed(), null);
			}
			else if (_context.ActionData.Target.GetType() == typeof(Vector3))
			{
				// Waypoint targets ignore alertness and shouldBreakWalls.
				PathFinderThread.Instance.FindPath(_context.Self, RandomPositionGenerator.CalcNear(_context.Self, (Vector3)_context.ActionData.Target, (int)this.distance, (int)this.distance), (!this.run) ? _context.Self.GetWanderSpeed() : _context.Self.GetPanicSpeed(), null);
			}
			else
			{
				this.Stop(_context);
			}
		}

		public override void Update(Context _context)
		{
			base.Update(_context);
			if (_context.Self.getNavigator().noPathAndNotPlanningOne())
			{
				this.Stop(_context);
			}
		}

		public float distance;

		public bool run;

		public bool shouldBreakWalls;
	}
}
