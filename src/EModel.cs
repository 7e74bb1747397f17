using UnityEngine;

/// <summary>
/// The model of an entity, on the entity's object, with the model itself under the "Model" child:
/// its bones (the pelvis, "Hips"), the controller of its animations, whether it is shown, and its
/// ragdoll, which a hit (or death) switches on.
/// </summary>
public class EModel : MonoBehaviour
{
    public Entity entity;

    public Transform bipedPelvisTransform;

    public AvatarController avatarController;

    public bool visible = true;

    /// <summary>Set once the body went limp, with the hit that made it.</summary>
    public bool IsRagdollActive;

    public DamageResponse ragdollResponse;

    public void DoRagdoll(DamageResponse _dmResponse)
    {
        this.IsRagdollActive = true;
        this.ragdollResponse = _dmResponse;
    }
}
