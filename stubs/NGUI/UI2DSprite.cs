// Stand-in for NGUI's UI2DSprite (UI library): a widget that shows an engine sprite; the next sprite
// set is shown from then on.
using UnityEngine;

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D { get; set; }

    public Sprite nextSprite
    {
        get { return this.sprite2D; }
        set { this.sprite2D = value; }
    }
}
