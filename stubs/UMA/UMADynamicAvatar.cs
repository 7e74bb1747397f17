// Stand-in for UMA's UMADynamicAvatar (character library): the component that holds a character's data
// on its object and has its generator build it with the animation controller it is given.
using UnityEngine;

namespace UMA
{
    public class UMADynamicAvatar : MonoBehaviour
    {
        public UMAData umaData;

        public UMAGeneratorBase umaGenerator;

        public RuntimeAnimatorController animationController;

        public void Initialize()
        {
            if (this.umaData == null)
            {
                this.umaData = this.GetComponent<UMAData>() ?? this.gameObject.AddComponent<UMAData>();
            }
        }

        /// <summary>The recipe's race changed: the character is built anew.</summary>
        public void UpdateNewRace(bool _oldRaceIsNew)
        {
            this.umaData.umaGenerator = this.umaData.umaGenerator ?? this.umaGenerator;
            this.umaData.Dirty();
        }
    }
}
