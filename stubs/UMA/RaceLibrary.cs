// Stand-in for UMA's RaceLibrary (character library): the scene's library of races, by name. The race
// assets are not shipped: each name asked for stands for a blank race of that name.
using System.Collections.Generic;
using UnityEngine;

namespace UMA
{
    public class RaceLibrary : MonoBehaviour
    {
        private static RaceLibrary instance;

        private readonly Dictionary<string, RaceData> races = new Dictionary<string, RaceData>();

        /// <summary>The scene's library, made on first use as the scene's library object.</summary>
        public static RaceLibrary Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<RaceLibrary>() ?? new GameObject("RaceLibrary").AddComponent<RaceLibrary>();
                }
                return instance;
            }
        }

        public RaceData GetRace(string _raceName)
        {
            if (string.IsNullOrEmpty(_raceName))
            {
                return null;
            }
            RaceData race;
            if (!this.races.TryGetValue(_raceName, out race))
            {
                race = new RaceData { raceName = _raceName, name = _raceName };
                this.races[_raceName] = race;
            }
            return race;
        }
    }
}
