/// <summary>A context menu level whose first entry is a count the player enters, within the level's bounds.</summary>
public abstract class NGUIItemContextMenuLevelCountInput : ContextMenuLevel
{
    public virtual bool IsInputDisabled()
    {
        return false;
    }

    public virtual int GetStartInputCount()
    {
        return this.GetMinInputCount();
    }

    public virtual int GetMinInputCount()
    {
        return 0;
    }

    public virtual int GetMaxInputCount()
    {
        return int.MaxValue;
    }
}
