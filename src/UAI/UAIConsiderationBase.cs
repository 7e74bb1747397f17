using System.Collections.Generic;
using UnityEngine;

namespace UAI
{
	/// <summary>
	/// One input of an action's score: GetScore measures it from 0 to 1 and the response curve
	/// y = slope * x^exponent + shift (attributes of the same names, default 1, 1 and 0), clamped
	/// to 0..1, shapes it.
	/// </summary>
	public abstract class UAIConsiderationBase
	{
		public string Name;

		private float slope = 1f;

		private float exponent = 1f;

		private float shift;

		public virtual void Init(Dictionary<string, string> _parameters)
		{
			if (_parameters.ContainsKey("slope"))
			{
				this.slope = Utils.ParseFloat(_parameters["slope"]);
			}
			if (_parameters.ContainsKey("exponent"))
			{
				this.exponent = Utils.ParseFloat(_parameters["exponent"]);
			}
			if (_parameters.ContainsKey("shift"))
			{
				this.shift = Utils.ParseFloat(_parameters["shift"]);
			}
		}

		public abstract float GetScore(Context _context, object _target);

		public float ComputeResponseCurve(float _x)
		{
			return Mathf.Clamp01(this.slope * Mathf.Pow(Mathf.Clamp01(_x), this.exponent) + this.shift);
		}
	}
}
