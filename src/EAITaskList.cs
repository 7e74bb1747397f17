/*
 * Runs an entity's AI tasks on each update. OnUpdateTasks lets each executing task continue or
 * resets it, and may start it again in the same pass. It then starts idle tasks that pass the
 * conflict check and CanExecute, calls Start on the newly chosen ones, and finally calls Update on
 * every executing task. Membership is tracked both in executingTasks and in the executingTaskBits
 * mask, and the two always change together. Tasks are visited in the order they were added, not by
 * priority.
 */
using System.Collections.Generic;

public class EAITaskList
{
    private List<EAITaskEntry> tasks;
    private List<EAITaskEntry> executingTasks;
    /// <summary>
    /// Bit i is set while the task with index i is executing.
    /// </summary>
    private int executingTaskBits;
    private int currentTaskBit;
    private List<EAITaskEntry> tasksToStart = new List<EAITaskEntry>();

    public EAITaskList()
    {
        this.tasks = new List<EAITaskEntry>();
        this.executingTasks = new List<EAITaskEntry>();
        this.executingTaskBits = 0;
        this.currentTaskBit = 0;
    }

    public void AddTask(int _priority, EAIBase _eai)
    {
        // Throws once the next index would pass 31, so at most 32 tasks fit; index 31 uses the
        // sign bit of the int mask.
        if (this.currentTaskBit > 33 - 2)
        {
            throw new System.Exception("Trying to add more than 32 tasks, fix me!");
        }
        this.tasks.Add(new EAITaskEntry(_priority, _eai, this.currentTaskBit++));
    }

    public List<EAITaskEntry> Tasks
    {
        get
        {
            return tasks;
        }
    }

    /// <summary>
    /// Resets every executing task and removes it from both the list and the mask, without calling
    /// Start or Update on anything.
    /// </summary>
    public void StopAllTasks()
    {
        tasksToStart.Clear();

        for (var j = 0; j < this.tasks.Count; j++)
        {
            var entityAITaskEntry = this.tasks[j];
            var flag = (this.executingTaskBits & entityAITaskEntry.TaskBit) != 0;
            if (flag)
            {
                entityAITaskEntry.action.Reset();
                this.executingTasks.Remove(entityAITaskEntry);
                this.executingTaskBits &= ~entityAITaskEntry.TaskBit;
            }
        }
    }

    public void OnUpdateTasks()
    {
        tasksToStart.Clear();
        for (var i = 0; i < this.tasks.Count; i++)
        {
            var entityAITaskEntry = this.tasks[i];
            var flag = (this.executingTaskBits & entityAITaskEntry.TaskBit) != 0;

            // since we're already executing this behavior
            if (flag)
            {
                // A running task stays only if it still has no conflict and Continue returns true.
                // Otherwise it is reset and removed, then checked again just below, so it can
                // restart in the same update.
                if (doesTaskNotConflict(entityAITaskEntry) && entityAITaskEntry.action.Continue())
                {
                    continue;
                }

                entityAITaskEntry.action.Reset();
                this.executingTasks.Remove(entityAITaskEntry);
                this.executingTaskBits &= ~entityAITaskEntry.TaskBit;
            }

            // The mask is updated as soon as a task is chosen here, so a task picked earlier in
            // the loop can block a later one in the same pass.
            if (doesTaskNotConflict(entityAITaskEntry) && entityAITaskEntry.action.CanExecute())
            {
                tasksToStart.Add(entityAITaskEntry);
                this.executingTasks.Add(entityAITaskEntry);
                this.executingTaskBits |= entityAITaskEntry.TaskBit;
            }
        }

        // Start is deferred until selection is finished; newly started tasks also get Update later
        // in this same call.
        for (var j = 0; j < tasksToStart.Count; j++)
        {
            tasksToStart[j].action.Start();
        }

        for (var k = 0; k < this.executingTasks.Count; k++)
        {
            this.executingTasks[k].action.Update();
        }
    }

    // this determines if the candidate behavior is allowed to run at all, priority based, and collision with a 
    //  higher-priority behavior
    private bool doesTaskNotConflict(EAITaskEntry _theTask)
    {
        using (ProfilerUsingFactory.Profile("EAITaskList:canUse"))
        {
            foreach (var entityAITaskEntry in this.tasks)
            {
                if (entityAITaskEntry != _theTask)
                {
                    bool isHigherPriority = false;
                    // a lower priority value means a higher priority
                    if (_theTask.priority < entityAITaskEntry.priority)
                    {
                        isHigherPriority = true;
                    }
                    if (isHigherPriority)
                    {
                        // Against an executing task of lower priority, the candidate is blocked
                        // whenever that task is not continuous, whatever the mutex bits. Against
                        // one of equal or higher priority, it is blocked only when their mutex
                        // bits overlap. For example, a candidate at priority 3 is blocked by an
                        // executing priority-1 task that shares bit 1.
                        if ((this.executingTaskBits & entityAITaskEntry.TaskBit) != 0 &&
                            !entityAITaskEntry.action.IsContinuous())
                        {
                            return false;
                        }
                    }
                    else if ((this.executingTaskBits & entityAITaskEntry.TaskBit) != 0 &&
                        !haveDisjointMutexBits(_theTask, entityAITaskEntry))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    // return true if no conflict
    private bool haveDisjointMutexBits(EAITaskEntry _a, EAITaskEntry _b)
    {
        return (_a.action.MutexBits & _b.action.MutexBits) == 0;
    }

    /// <summary>
    /// Returns the live list, not a copy; changing it from outside would put it out of step with
    /// executingTaskBits.
    /// </summary>
    public List<EAITaskEntry> GetExecutingTasks()
    {
        return executingTasks;
    }
}
