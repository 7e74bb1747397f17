// Stand-in for the game's modified UMAData (character library): a character's recipe (race and shape
// values) and, once its generator has built it, its bone root and animator. Dirty asks the generator
// to build it; the generator raises OnCharacterCreated the first time and OnCharacterUpdated after.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UMA
{
    public class UMAData : MonoBehaviour
    {
        public UMARecipe umaRecipe = new UMARecipe();

        public UMAGeneratorBuiltin umaGenerator;

        public GameObject umaRoot;

        public Animator animator;

        public bool isDirty;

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

        internal void FireBuilt(bool _created)
        {
            Action<UMAData> handler = _created ? this.OnCharacterCreated : this.OnCharacterUpdated;
            handler?.Invoke(this);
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
        }
    }
}
