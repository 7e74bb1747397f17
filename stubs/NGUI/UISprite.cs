// Stand-in for NGUI's UISprite (UI library): a widget that shows a named sprite of an atlas. Nothing is
// drawn; MakePixelPerfect snaps its position and size to whole, even pixels as the library does.
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas { get; set; }

    public string spriteName { get; set; } = string.Empty;

    public float fillAmount { get; set; } = 1f;

    public void MakePixelPerfect()
    {
        Vector3 pos = this.transform.localPosition;
        this.transform.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), pos.z);
        this.width += this.width & 1;
        this.height += this.height & 1;
    }
}
