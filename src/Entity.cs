using UnityEngine;

/// <summary>
/// A thing in the world (player, zombie, animal...): the component on its GameObject.
/// </summary>
public class Entity : MonoBehaviour
{
	public Vector3 position;
}
