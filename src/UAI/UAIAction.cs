/*
 * Scores one AI action against a target and holds the tasks that carry it out. GetScore multiplies
 * the response-curve output of each consideration and returns 0 as soon as the product drops below
 * the given minimum. It then adjusts the result for the number of factors and scales it by the
 * weight.
 */
using System.Collections.Generic;

namespace UAI
{
	public class UAIAction
	{
		private List<UAITaskBase> tasks;

		private List<UAIConsiderationBase> considerations;

		private string name;

		private float weight;

		public UAIAction(string _name, float _weight)
		{
			this.Name = _name;
			this.Weight = _weight;
			this.considerations = new List<UAIConsiderationBase>();
			this.tasks = new List<UAITaskBase>();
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

		public float GetScore(Context _context, object _target, float min = 0f)
		{
			float num = 1f;
			// An action without considerations scores its bare weight, even when it has no tasks.
			if (this.considerations.Count == 0)
			{
				return num * this.Weight;
			}
			if (this.tasks.Count == 0)
			{
				// An action with considerations but no tasks scores 0, so DecideAction can never
				// pick it.
				return 0f;
			}
			for (int i = 0; i < this.considerations.Count; i++)
			{
				// The check runs before each factor, so a product that falls below min only on the
				// last factor is still returned.
				if (0f > num || num < min)
				{
					return 0f;
				}
				num *= this.considerations[i].ComputeResponseCurve(this.considerations[i].GetScore(_context, _target));
			}
			// Makes up for the many factors: one consideration gives 0, n give 1 - 1/n. Example:
			// factors 0.5 and 0.8 with weight 2 give num 0.4, then (0.4 + 0.6 * 0.5 * 0.4) * 2 = 1.04.
			float num2 = 1f - 1f / this.considerations.Count;
			return (num + (1f - num) * num2 * num) * this.Weight;
		}

		public void AddConsideration(UAIConsiderationBase _c)
		{
			this.considerations.Add(_c);
		}

		public void AddTask(UAITaskBase _t)
		{
			this.tasks.Add(_t);
		}

		public List<UAIConsiderationBase> GetConsiderations()
		{
			return this.considerations;
		}

		public List<UAITaskBase> GetTasks()
		{
			return this.tasks;
		}
	}
}
