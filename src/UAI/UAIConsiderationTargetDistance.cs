using System.Collections.Generic;
using UnityEngine;

namespace UAI
{
	/// <summary>
	/// How far the target (an entity or a position) is from the entity: 0 at "min" metres or
	/// nearer, 1 at "max" metres or farther.
	/// </summary>
	public class UAIConsiderationTargetDistance : UAIConsiderationBase
	{
		private float min;

		private float max;

		public override void Init(Dictionary<string, string> _parameters)
		{
			base.Init(_parameters);
			this.min = Utils.ParseFloat(_parameters["min"]);
			this.max = Utils.ParseFloat(_parameters["max"]);
		}

		public override float GetScore(Context _context, object _target)
		{
			Entity entity = _target as Entity;
			Vector3 position = entity != null ? entity.position : (Vector3)_target;
			return Mathf.InverseLerp(this.min, this.max, Vector3.Distance(_context.Self.position, position));
		}
	}
}
