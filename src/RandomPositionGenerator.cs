using UnityEngine;

/// <summary>
/// Random positions around an entity, for wandering and approaching.
/// </summary>
public static class RandomPositionGenerator
{
	/// <summary>A random position within _xzDist across and _yDist up or down of the entity.</summary>
	public static Vector3 Calc(EntityAlive _entity, int _xzDist, int _yDist)
	{
		return CalcNear(_entity, _entity.position, _xzDist, _yDist);
	}

	/// <summary>A random position within _xzDist across and _yDist up or down of _target.</summary>
	public static Vector3 CalcNear(EntityAlive _entity, Vector3 _target, int _xzDist, int _yDist)
	{
		return _target + new Vector3(Random.Range(-_xzDist, _xzDist + 1), Random.Range(-_yDist, _yDist + 1), Random.Range(-_xzDist, _xzDist + 1));
	}
}
