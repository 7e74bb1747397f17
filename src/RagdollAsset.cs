using UnityEngine;

/// <summary>A model's ragdoll set-up: each limb bone it names gets a capsule collider.</summary>
public class RagdollAsset : Object
{
    public string[] Bones = new string[0];

    public void AddRagdollComponents(Transform _root)
    {
        foreach (string bone in this.Bones)
        {
            Transform t = _root.FindInChilds(bone);
            if (t != null && t.GetComponent<CapsuleCollider>() == null)
            {
                t.gameObject.AddComponent<CapsuleCollider>();
            }
        }
    }
}
