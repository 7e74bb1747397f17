// Stand-in for UMA's RaceData (character library): a race a character is built on, known by name.
using UnityEngine;

namespace UMA
{
    public class RaceData : Object
    {
        public string raceName;
    }
}
