using UnityEngine;

/// <summary>Drives a model's animations; headless it keeps the state the entity shows (eating).</summary>
public class AvatarController : MonoBehaviour
{
    public bool IsEating;
}
