using System;
using System.Collections.Generic;

/// <summary>
/// Items added from any thread are worked off in passes on the thread that calls DoWork. Items
/// added while a pass runs wait for the next pass.
/// </summary>
public class WorkBatch<T>
{
    private List<T> pending = new List<T>();
    private List<T> working = new List<T>();

    public void Add(T _item)
    {
        lock (this)
        {
            this.pending.Add(_item);
        }
    }

    public int Count()
    {
        lock (this)
        {
            return this.pending.Count;
        }
    }

    public void Clear()
    {
        lock (this)
        {
            this.pending.Clear();
        }
    }

    public void DoWork(Action<T> _action)
    {
        lock (this)
        {
            List<T> swap = this.working;
            this.working = this.pending;
            this.pending = swap;
        }
        for (int i = 0; i < this.working.Count; i++)
        {
            _action(this.working[i]);
        }
        this.working.Clear();
    }
}
