// Stand-in for NGUI's UIGrid (UI library): lays its active children out in cells, maxPerLine to a line;
// a reposition request is carried out in its next frame, Reposition at once.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
        CellSnap
    }

    public Arrangement arrangement;

    public UIWidget.Pivot pivot;

    public int maxPerLine;

    public float cellWidth = 200f;

    public float cellHeight = 200f;

    public bool hideInactive;

    public bool repositionNow;

    protected void LateUpdate()
    {
        if (this.repositionNow)
        {
            this.Reposition();
        }
    }

    /// <summary>Lays the children out now.</summary>
    public void Reposition()
    {
        this.repositionNow = false;
        int index = 0;
        foreach (Transform child in this.transform)
        {
            if (this.hideInactive && !child.gameObject.activeSelf)
            {
                continue;
            }
            int line = this.maxPerLine > 0 ? index / this.maxPerLine : 0;
            int cell = this.maxPerLine > 0 ? index % this.maxPerLine : index;
            child.localPosition = this.arrangement == Arrangement.Horizontal
                ? new Vector3(cell * this.cellWidth, -line * this.cellHeight, 0f)
                : new Vector3(line * this.cellWidth, -cell * this.cellHeight, 0f);
            index++;
        }
    }
}
