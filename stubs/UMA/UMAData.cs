// Stand-in for the game's modified UMAData (character library): a character's recipe (race and shape
// values), its archetype and, once its generator has built it, its bone root and animator. Dirty asks
// the generator to build it; the generator raises OnCharacterCreated the first time and
// OnCharacterUpdated after.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UMA
{
    public class UMAData : MonoBehaviour
    {
        public UMARecipe umaRecipe = new UMARecipe();

        public UMAGeneratorBase umaGenerator;

        public GameObject umaRoot;

        public Animator animator;

        public bool isDirty;

        public bool ArchetypeIsPlayer;

        public string ArchetypeName;

        public event Action<UMAData> OnCharacterCreated;

        public event Action<UMAData> OnCharacterUpdated;

        public void Dirty()
        {
            this.isDirty = true;
            if (this.umaGenerator != null)
            {
                this.umaGenerator.Add(this);
            }
        }

        /// <summary>Shape, texture and mesh are all rebuilt here: the same as Dirty().</summary>
        public void Dirty(bool _dna, bool _texture, bool _mesh)
        {
            this.Dirty();
        }

        internal void FireBuilt(bool _created)
        {
            (_created ? this.OnCharacterCreated : this.OnCharacterUpdated)?.Invoke(this);
        }

        public class UMARecipe
        {
            public RaceData raceData;

            public readonly List<UMADnaBase> dna = new List<UMADnaBase>();

            public void AddDna(UMADnaBase _dna)
            {
                if (_dna != null)
                {
                    this.dna.Add(_dna);
                }
            }

            public void SetRace(RaceData _raceData)
            {
                this.raceData = _raceData;
            }

            public UMARecipe Mirror()
            {
                UMARecipe mirror = new UMARecipe { raceData = this.raceData };
                mirror.dna.AddRange(this.dna);
                return mirror;
            }

            /// <summary>Overlays that share a slot's texture are merged; this recipe holds no overlays.</summary>
            public void MergeMatchingOverlays()
            {
            }
        }
    }
}
