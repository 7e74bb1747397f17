// Stand-in for UMA's OverlayLibrary (character library): the scene's library of texture overlays; their assets are not shipped.
using UnityEngine;

namespace UMA
{
    public class OverlayLibrary : MonoBehaviour
    {
    }
}
