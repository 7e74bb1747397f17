/// <summary>How the screen is split between local players: one above the other, or side by side.</summary>
public enum SplitScreenMode
{
    Horizontal,
    Vertical
}
