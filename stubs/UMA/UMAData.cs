// Stand-in for the game's modified UMAData (character library): a character's recipe, its archetype and
// its generator. Dirty rebuilds the character, at once (no meshes or atlases are made here): the first
// build raises OnCharacterCreated, each later one OnCharacterUpdated.
using System;
using UnityEngine;

namespace UMA
{
    public class UMAData : MonoBehaviour
    {
        public UMARecipe umaRecipe = new UMARecipe();

        public UMAGeneratorBase umaGenerator;

        public bool ArchetypeIsPlayer;

        public string ArchetypeName;

        private bool built;

        public event Action<UMAData> OnCharacterCreated;

        public event Action<UMAData> OnCharacterUpdated;

        public void Dirty(bool _dna, bool _texture, bool _mesh)
        {
            Action<UMAData> handler = this.built ? this.OnCharacterUpdated : this.OnCharacterCreated;
            this.built = true;
            if (handler != null)
            {
                handler(this);
            }
        }

        /// <summary>What the character is made of: its race and the archetype's slots (not shipped here).</summary>
        public class UMARecipe
        {
            public string raceName;

            public UMARecipe Mirror()
            {
                return new UMARecipe { raceName = this.raceName };
            }

            /// <summary>Overlays that share a slot's texture are merged; this recipe holds no overlays.</summary>
            public void MergeMatchingOverlays()
            {
            }
        }
    }
}
