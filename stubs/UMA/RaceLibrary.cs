// Stand-in for UMA's RaceLibrary (character library): the races by name. The race assets are not
// shipped: each name asked for stands for a blank race of that name.
using System.Collections.Generic;

namespace UMA
{
    public class RaceLibrary
    {
        public static readonly RaceLibrary Instance = new RaceLibrary();

        private readonly Dictionary<string, RaceData> races = new Dictionary<string, RaceData>();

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
