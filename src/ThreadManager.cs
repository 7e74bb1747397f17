/*
 * Starts background work so that exceptions from it are logged instead of lost. StartThread runs a
 * function on a new named background thread, and AddSingleTaskSafe queues one on the thread pool.
 * Both hand the function an info object with its two parameters and return that same object to the
 * caller. Coroutines run on GameManager.Instance, which must exist when one starts.
 */
using System;
using System.Collections;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts named background threads and one-shot pool tasks, and runs coroutines on the game's
/// main object.
/// </summary>
public static class ThreadManager
{
    public delegate void ThreadFunctionDelegate(ThreadInfo _threadInfo);

    public delegate void TaskFunctionDelegate(TaskInfo _taskInfo);

    public class ThreadInfo
    {
        public string name;
        public Thread thread;
        public object parameter;
        public object parameter2;
    }

    public class TaskInfo
    {
        public object parameter;
        public object parameter2;
    }

    /// <summary>The thread that runs the frames; GameManager sets it when it wakes.</summary>
    public static Thread MainThreadRef = Thread.CurrentThread;

    public static ThreadInfo StartThread(string _name, ThreadFunctionDelegate _func, System.Threading.ThreadPriority _priority, object _parameter, object _parameter2)
    {
        ThreadInfo info = new ThreadInfo
        {
            name = _name,
            parameter = _parameter,
            parameter2 = _parameter2
        };
        // The lambda captures info, and info.thread is set before Start, so the function sees its
        // own thread in the info it receives.
        info.thread = new Thread(() =>
        {
            try
            {
                _func(info);
            }
            catch (Exception e)
            {
                Log.Error("Thread " + _name + " ended with an exception");
                Log.Exception(e);
            }
        });
        info.thread.Name = _name;
        // As a background thread it does not keep the process alive when the game exits.
        info.thread.IsBackground = true;
        info.thread.Priority = _priority;
        info.thread.Start();
        return info;
    }

    public static TaskInfo AddSingleTask(TaskFunctionDelegate _func, object _parameter, object _parameter2, bool _endEvent)
    {
        return AddSingleTaskSafe(_func, _parameter, _parameter2, _endEvent);
    }

    /// <summary>Runs the task on a pool thread; an exception it throws is logged.</summary>
    public static TaskInfo AddSingleTaskSafe(TaskFunctionDelegate _func, object _parameter, object _parameter2, bool _endEvent)
    {
        TaskInfo info = new TaskInfo
        {
            parameter = _parameter,
            parameter2 = _parameter2
        };
        // The catch keeps a task's exception from escaping the pool thread; only the exception is
        // logged, with no task name.
        ThreadPool.QueueUserWorkItem(_ =>
        {
            try
            {
                _func(info);
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
        });
        // The info is returned right away, before the task may have run, and the caller and the
        // task share it.
        return info;
    }

    public static Coroutine StartCoroutine(IEnumerator _routine)
    {
        // A null GameManager.Instance throws here.
        return GameManager.Instance.StartCoroutine(_routine);
    }
}
