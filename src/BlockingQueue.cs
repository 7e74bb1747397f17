/*
 * Thread-safe FIFO whose Dequeue blocks until an item arrives or Close is called; queue serves as
 * both the lock and the Monitor signal.
 */
using System;
using System.Collections.Generic;
using System.Threading;

public class BlockingQueue<T>
{
    private Queue<T> queue = new Queue<T>();
    private Boolean IsClosed;

    public void Enqueue(T item)
    {
        lock (queue)
        {
            queue.Enqueue(item);
            Monitor.PulseAll(queue); 
        }
    }

    public T Dequeue()
    {
        lock (queue)
        {
            while (queue.Count == 0)
            {
                // Items enqueued before Close still drain first; default(T) comes back only once
                // the queue is closed and empty.
                if (IsClosed)
                {
                    return default(T);
                }
                Monitor.Wait(queue); 
            }
            return queue.Dequeue();
        } 
    }

    public void Close()
    {
        lock (queue)
        {
            IsClosed = true;
            Monitor.PulseAll(queue);
        }

    }
   
}
