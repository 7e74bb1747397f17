// Stand-in for UMA's UMADynamicAvatar (character library): the component that holds a character's data
// on its object and has it built with the generator and animation controller it is given.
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
            this.umaData = this.GetComponent<UMAData>() ?? this.gameObject.AddComponent<UMAData>();
        }

        /// <summary>The recipe's race changed: the character is built anew.</summary>
        public void UpdateNewRace(bool _oldRaceIsNew)
        {
            this.umaData.Dirty(true, true, true);
        }
    }
}
