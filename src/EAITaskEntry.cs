/// <summary>
/// Pairs a task with its priority and its insertion index; TaskBit is the single bit 1 &lt;&lt;
/// index that the task list uses in its executing-task mask.
/// </summary>
public class EAITaskEntry
{
    public EAIBase action;
    public int priority;
    public int index;

    public EAITaskEntry(int _prio, EAIBase _action, int _index)
    {
        this.priority = _prio;
        this.action = _action;
        this.index = _index;
    }

    public int TaskBit
    {
        get
        {
            return 1 << this.index;
        }
    }
}
