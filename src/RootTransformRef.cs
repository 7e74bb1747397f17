using UnityEngine;

/// <summary>Points from a part of a model (a collider of a limb) to the root of the model.</summary>
public class RootTransformRef : MonoBehaviour
{
	public Transform RootTransform;
}
