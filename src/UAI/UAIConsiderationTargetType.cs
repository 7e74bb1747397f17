using System;
using System.Collections.Generic;

namespace UAI
{
	/// <summary>
	/// 1 when the target is of the class that "type" names (such as EntityPlayer, or Vector3 for
	/// a position), else 0.
	/// </summary>
	public class UAIConsiderationTargetType : UAIConsiderationBase
	{
		private Type type;

		public override void Init(Dictionary<string, string> _parameters)
		{
			base.Init(_parameters);
			this.type = Type.GetType(_parameters["type"]) ?? typeof(UnityEngine.Vector3).Assembly.GetType("UnityEngine." + _parameters["type"], true);
		}

		public override float GetScore(Context _context, object _target)
		{
			return this.type.IsInstanceOfType(_target) ? 1f : 0f;
		}
	}
}
