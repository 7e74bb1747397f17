/*
 * Sends an entity to a random position within the Distance parameter at wander speed, and stops
 * the task once the navigator has no path and is not planning one.
 */
using Legacy;

namespace UAI
{
	public class UAITaskWander : UAITaskBase
	{
		protected override void initializeParameters()
		{
			base.initializeParameters();
			if (this.Parameters.ContainsKey("Distance"))
			{
				this.maxWanderDistance = Utils.ParseFloat(this.Parameters["Distance"]);
			}
		}

		public override void Start(Context _context)
		{
			base.Start(_context);
			// Both range arguments are the Distance parameter, 10 when it is not given.
			int num = (int)this.maxWanderDistance;
			PathFinderThread.Instance.FindPath(_context.Self, RandomPositionGenerator.Calc(_context.Self, num, num), _context.Self.GetWanderSpeed(), null);
		}

		public override void Update(Context _context)
		{
			base.Update(_context);
			if (_context.Self.getNavigator().noPathAndNotPlanningOne())
			{
				this.Stop(_context);
			}
		}

		/// <summary>
		/// Set from the Distance attribute; casting to int truncates, so 7.9 gives 7.
		/// </summary>
		public float maxWanderDistance = 10f;
	}
}
