// Stand-in for NGUI's UIRect (UI library): the base of the widgets and panels, which anchor to their
// camera's viewport; it counts the anchor updates asked of it.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public int AnchorUpdates { get; private set; }

    public void UpdateAnchors()
    {
        this.AnchorUpdates++;
    }
}
