using UnityEngine;

/// <summary>Drives a model's animations; headless it keeps the state the entity shows (eating) and whether the model's renderers show.</summary>
public class AvatarController : MonoBehaviour
{
    public bool IsEating;

    public virtual void SetVisible(bool _visible)
    {
        foreach (Renderer renderer in this.GetComponentsInChildren<Renderer>())
        {
            renderer.enabled = _visible;
        }
    }
}
