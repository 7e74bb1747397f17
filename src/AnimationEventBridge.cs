using UnityEngine;

/// <summary>Sits on a model's object and takes the events its animations raise there.</summary>
public class AnimationEventBridge : MonoBehaviour
{
}
