/*
 * On Start, records as root the nearest transform at or above this object that carries an Entity,
 * unless a root is already assigned.
 */
using UnityEngine;

public class RootTransformRefEntity : RootTransformRef
{
	protected virtual void Start()
	{
		if (this.RootTransform == null)
		{
			this.RootTransform = RootTransformRefEntity.FindEntityUpwards(base.transform);
		}
	}

	public static Transform FindEntityUpwards(Transform _t)
	{
		if (_t.GetComponent<Entity>() != null)
		{
			return _t;
		}
		if (_t.parent != null)
		{
			return RootTransformRefEntity.FindEntityUpwards(_t.parent);
		}
		return null;
	}
}
