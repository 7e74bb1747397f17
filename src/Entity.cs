using UnityEngine;

/// <summary>
/// A thing in the world (player, zombie, animal...): the component on its GameObject.
/// </summary>
public class Entity : MonoBehaviour
{
	public Vector3 position;

	public float GetDistanceSq(Vector3 _pos)
	{
		return (this.position - _pos).sqrMagnitude;
	}

	public float GetDistanceSq(Entity _other)
	{
		return this.GetDistanceSq(_other.position);
	}
}
