/*
 * Bundles what AI scoring and tasks share for one entity: the entity, the world, the candidate
 * targets and the running action's state. AIPackages reads straight through to the entity.
 */
using System.Collections.Generic;

namespace UAI
{
	public class Context
	{
		public EntityAlive Self;

		public World World;

		public ConsiderationData ConsiderationData;

		public ActionData ActionData;

		public float updateTimer;

		public Context(EntityAlive _self)
		{
			this.Self = _self;
			this.World = GameManager.Instance.World;
			this.ConsiderationData = new ConsiderationData();
			this.ActionData = default(ActionData);
		}

		public List<string> AIPackages
		{
			get
			{
				return this.Self.AIPackages;
			}
		}
	}
}
