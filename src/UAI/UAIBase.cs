using System.Collections.Generic;
using UnityEngine;

namespace UAI
{
	/// <summary>
	/// The utility AI packages read from utilityai.xml by name, and how many targets a decision
	/// weighs.
	/// </summary>
	public static class UAIBase
	{
		public static int MaxEntitiesToConsider = 5;

		public static int MaxWaypointsToConsider = 5;

		public static Dictionary<string, UAIPackage> AIPackages = new Dictionary<string, UAIPackage>();

		/// <summary>
		/// One tick of an entity's utility AI: while an action runs, its first task is updated;
		/// otherwise (every 10 ticks) the nearest entities and a few random points around it are
		/// weighed by each of its packages, and the best action (score times package weight) starts
		/// with its target.
		/// </summary>
		public static void Update(Context _context)
		{
			if (_context.ActionData.Executing)
			{
				_context.ActionData.CurrentTask.Update(_context);
				if (_context.ActionData.Executing)
				{
					return;
				}
				_context.ActionData.CurrentTask.Reset(_context);
			}
			if (--_context.updateTimer > 0f)
			{
				return;
			}
			_context.updateTimer = 10f;
			EntityAlive self = _context.Self;
			ConsiderationData data = _context.ConsiderationData;
			data.EntityTargets.Clear();
			data.WaypointTargets.Clear();
			self.world.GetEntitiesInBounds(typeof(EntityAlive), self.boundingBox.ExpandBounds(self.GetSeeDistance(), 4f, self.GetSeeDistance()), data.EntityTargets);
			data.EntityTargets.Remove(self);
			data.EntityTargets.Sort(new UAIUtils.NearestEntitySorter(self));
			for (int i = 0; i < MaxWaypointsToConsider; i++)
			{
				data.WaypointTargets.Add(RandomPositionGenerator.Calc(self, 10, 0));
			}
			float best = 0f;
			UAIAction bestAction = null;
			object bestTarget = null;
			foreach (string name in _context.AIPackages)
			{
				UAIPackage package;
				UAIAction action;
				object target;
				if (!AIPackages.TryGetValue(name, out package))
				{
					continue;
				}
				float score = package.DecideAction(_context, out action, out target) * package.Weight;
				if (score > best)
				{
					best = score;
					bestAction = action;
					bestTarget = target;
				}
			}
			if (bestAction == null || bestAction.GetTasks().Count == 0)
			{
				return;
			}
			UAITaskBase task = bestAction.GetTasks()[0];
			task.Init(_context);
			_context.ActionData.Target = bestTarget;
			_context.ActionData.CurrentTask = task;
			task.Start(_context);
		}

		public static void Cleanup()
		{
			AIPackages.Clear();
		}
	}
}
