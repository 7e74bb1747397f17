// Stand-in for NGUI's UITexture (UI library): a widget that shows a texture, keeping the texture and
// the part of it shown.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture2D mainTexture { get; set; }

    public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
}
