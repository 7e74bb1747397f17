// Stand-in for NGUI's NGUIText (UI library): the text alignments a label takes.
public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified
    }
}
