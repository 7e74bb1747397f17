// Stand-in for UMA's SlotLibrary (character library): the scene's library of mesh slots; their assets are not shipped.
using UnityEngine;

namespace UMA
{
    public class SlotLibrary : MonoBehaviour
    {
    }
}
