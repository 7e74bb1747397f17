// Stand-in for NGUI's UILabel (UI library): a text widget; it keeps the text and the settings made on it.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight
    }

    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8
    }

    public enum Crispness
    {
        Never,
        OnDesktop,
        Always
    }

    public string text { get; set; } = string.Empty;

    public Font trueTypeFont { get; set; }

    public UIFont bitmapFont { get; set; }

    public int fontSize { get; set; } = 16;

    public NGUIText.Alignment alignment { get; set; }

    public Effect effectStyle { get; set; }

    public Color effectColor { get; set; }

    public Overflow overflowMethod { get; set; }

    public int spacingX { get; set; }

    public Crispness keepCrispWhenShrunk { get; set; }

    /// <summary>The size the text takes, each character half the font size wide, each line the font size high.</summary>
    public Vector2 printedSize
    {
        get
        {
            string[] lines = this.text.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Mathf.Max(longest, line.Length);
            }
            return new Vector2(longest * this.fontSize * 0.5f, lines.Length * this.fontSize);
        }
    }
}
