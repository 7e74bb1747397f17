// Stand-in for the engine's standard-assets image effect ScreenOverlay (rendering): a tint laid over a
// camera's picture; it keeps whether it is on and its intensity, and draws nothing.
using UnityEngine;

public class ScreenOverlay : MonoBehaviour
{
    public float intensity = 1f;
}
