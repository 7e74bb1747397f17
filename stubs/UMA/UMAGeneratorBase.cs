// Stand-in for UMA's UMAGeneratorBase (character library): the base of the scene's character generators.
// It builds the characters asked of it, one frame later as the library does: the standard bone chain
// (Root, Global, Position, Hips) under the character's object and an animator with its avatar's
// controller; meshes and atlases are not made.
using System.Collections.Generic;
using UnityEngine;

namespace UMA
{
    public class UMAGeneratorBase : MonoBehaviour
    {
        private readonly List<UMAData> dirty = new List<UMAData>();

        public void Add(UMAData _umaData)
        {
            if (!this.dirty.Contains(_umaData))
            {
                this.dirty.Add(_umaData);
            }
        }

        protected void Update()
        {
            foreach (UMAData umaData in this.dirty.ToArray())
            {
                this.dirty.Remove(umaData);
                if (umaData == null || !umaData.isDirty)
                {
                    continue;
                }
                umaData.isDirty = false;
                bool created = umaData.umaRoot == null;
                if (created)
                {
                    Transform parent = umaData.transform;
                    foreach (string bone in new[] { "Root", "Global", "Position", "Hips" })
                    {
                        Transform child = new GameObject(bone).transform;
                        child.SetParent(parent, false);
                        parent = child;
                    }
                    umaData.umaRoot = umaData.transform.Find("Root").gameObject;
                    umaData.animator = umaData.GetComponent<Animator>() ?? umaData.gameObject.AddComponent<Animator>();
                }
                UMADynamicAvatar avatar = umaData.GetComponent<UMADynamicAvatar>();
                if (avatar != null)
                {
                    umaData.animator.runtimeAnimatorController = avatar.animationController;
                }
                umaData.FireBuilt(created);
            }
        }
    }
}
