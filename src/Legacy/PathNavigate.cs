using UnityEngine;

namespace Legacy
{
	/// <summary>
	/// An entity's navigator: the path it follows to its target, if any.
	/// </summary>
	public class PathNavigate
	{
		/// <summary>The point the path leads to, or null when the entity has no path.</summary>
		public Vector3? PathTarget;

		public float Speed;

		public bool BreakDoors;

		public void setBreakDoors(bool _bBreakDoors)
		{
			this.BreakDoors = _bBreakDoors;
		}

		public bool noPathAndNotPlanningOne()
		{
			return this.PathTarget == null;
		}
	}
}
