/*
 * Groups weighted AI actions and picks the best action and target for an entity. DecideAction
 * scores every action against the first few entity targets and then the first few waypoint targets
 * in the context, and keeps the highest score. Because it compares with a strict greater-than, the
 * earliest action and target pair wins a tie.
 */
using System.Collections.Generic;

namespace UAI
{
	public class UAIPackage
	{
		private List<UAIAction> actions;

		private string name;

		private float weight;

		public UAIPackage(string _name = "", float _weight = 1f)
		{
			this.Name = _name;
			this.Weight = _weight;
			this.actions = new List<UAIAction>();
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			private set
			{
				this.name = value;
			}
		}

		public float Weight
		{
			get
			{
				return this.weight;
			}
			private set
			{
				this.weight = value;
			}
		}

		public float DecideAction(Context _context, out UAIAction _chosenAction, out object _chosenTarget)
		{
			// Starting at 0 means only positive scores are picked; if none is positive, the action
			// and target stay null and 0 is returned.
			float num = 0f;
			_chosenAction = null;
			_chosenTarget = null;
			for (int i = 0; i < this.actions.Count; i++)
			{
				// j and num2 advance together, so the loop stops at whichever comes first: the
				// list length or the cap.
				int j = 0;
				int num2 = 0;
				// At most MaxEntitiesToConsider targets, for example indices 0 to 4 when the limit
				// is 5. Waypoints are capped the same way.
				while (num2 < _context.ConsiderationData.EntityTargets.Count && j < UAIBase.MaxEntitiesToConsider)
				{
					float score = this.actions[i].GetScore(_context, _context.ConsiderationData.EntityTargets[num2], 0f);
					if (score > num)
					{
						num = score;
						_chosenAction = this.actions[i];
						_chosenTarget = _context.ConsiderationData.EntityTargets[num2];
					}
					j++;
					num2++;
				}
				int num3 = 0;
				while (num3 < _context.ConsiderationData.WaypointTargets.Count && num3 < UAIBase.MaxWaypointsToConsider)
				{
					float score2 = this.actions[i].GetScore(_context, _context.ConsiderationData.WaypointTargets[num3], 0f);
					if (score2 > num)
					{
						num = score2;
						_chosenAction = this.actions[i];
						_chosenTarget = _context.ConsiderationData.WaypointTargets[num3];
					}
					num3++;
				}
			}
			return num;
		}

		public List<UAIAction> GetActions()
		{
			return this.actions;
		}

		public void AddAction(UAIAction _action)
		{
			this.actions.Add(_action);
		}
	}
}
