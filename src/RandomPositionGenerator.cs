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

	/// <summary>A random position within _xzDist across and _yDist up or down of the entity, on the side away from _awayFrom.</summary>
	public static Vector3 CalcAway(EntityAlive _entity, int _xzDist, int _yDist, Vector3 _awayFrom)
	{
		return CalcTowards(_entity, _xzDist, _yDist, _entity.position * 2f - _awayFrom);
	}

	/// <summary>A random position within _xzDist across and _yDist up or down of the entity, on the side of _towards; zero when none of ten tries is.</summary>
	public static Vector3 CalcTowards(EntityAlive _entity, int _xzDist, int _yDist, Vector3 _towards)
	{
		Vector3 dir = _towards - _entity.position;
		for (int i = 0; i < 10; i++)
		{
			Vector3 pos = Calc(_entity, _xzDist, _yDist);
			Vector3 offset = pos - _entity.position;
			if (offset.x * dir.x + offset.z * dir.z > 0f)
			{
				return pos;
			}
		}
		return Vector3.zero;
	}
}
