using UnityEngine;

/// <summary>
/// An entity's model object, a child of the entity's object: its bones (the pelvis, "Hips") and
/// the controller of its animations.
/// </summary>
public class EModel : MonoBehaviour
{
    public Transform bipedPelvisTransform;

    public AvatarController avatarController;
}
