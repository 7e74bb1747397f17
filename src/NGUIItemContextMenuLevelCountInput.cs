/// <summary>A context menu level whose first entry is a count the player enters, within the level's bounds.</summary>
public abstract class NGUIItemContextMenuLevelCountInput : ContextMenuLevel
{
    public abstract bool IsInputDisabled();

    public abstract int GetStartInputCount();

    public abstract int GetMinInputCount();

    public abstract int GetMaxInputCount();
}
