// Stand-in for NGUI's UIPanel (UI library): it keeps the depth, sorting order and alpha of the widgets
// under it, and counts the times it was told to rebuild.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth { get; set; }

    public int sortingOrder { get; set; }

    public float alpha { get; set; } = 1f;

    public int RebuildRequests { get; private set; }

    public void SetDirty()
    {
        this.RebuildRequests++;
    }
}
