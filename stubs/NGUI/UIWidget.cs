// Stand-in for NGUI's UIWidget (UI library): the base of the drawn widgets. It keeps its depth, size,
// pivot and colour; its local size and centre follow from them.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    public int depth { get; set; }

    public int width { get; set; } = 100;

    public int height { get; set; } = 100;

    public Pivot pivot { get; set; } = Pivot.Center;

    public Color color { get; set; } = Color.white;

    public float alpha
    {
        get { return this.color.a; }
        set { Color c = this.color; c.a = value; this.color = c; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(this.width, this.height); }
    }

    /// <summary>The middle of the widget relative to its pivot point.</summary>
    public Vector3 localCenter
    {
        get
        {
            int p = (int)this.pivot;
            return new Vector3((1 - p % 3) * this.width * 0.5f, (p / 3 - 1) * this.height * 0.5f, 0f);
        }
    }

    /// <summary>Sets the widget's width and height at once.</summary>
    public void SetDimensions(int _width, int _height)
    {
        this.width = _width;
        this.height = _height;
    }
}
