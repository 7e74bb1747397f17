// Stand-in for UMA's RaceLibrary (character library): the scene's library of races; their assets are not shipped.
using UnityEngine;

namespace UMA
{
    public class RaceLibrary : MonoBehaviour
    {
    }
}
