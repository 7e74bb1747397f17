using UnityEngine;

/// <summary>Points from a part of a model to the transform of the object it belongs to.</summary>
public class RootTransformRef : MonoBehaviour
{
    public Transform RootTransform;
}
