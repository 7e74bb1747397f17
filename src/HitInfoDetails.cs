using UnityEngine;

/// <summary>Where a ray met the world: the point and the block there.</summary>
public class HitInfoDetails
{
	public Vector3 pos;

	public Vector3i blockPos;
}
