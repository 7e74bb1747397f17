// Stand-in for NGUI's UIRoot (UI library): the root of a UI that scales it to a fixed height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 1080;

    /// <summary>UI units per screen pixel.</summary>
    public float pixelSizeAdjustment
    {
        get { return (float)this.manualHeight / Screen.height; }
    }
}
