/*
 * Runs actions on worker threads through ThreadManager and counts unfinished work in a tree of
 * TaskGroups so callers can wait for it. Schedule raises the count of the task's group and of
 * every ancestor, and RunTask runs the action off the main thread. A task with a completion action
 * waits in Complete until the main thread's Update runs that action and lowers the counts. Init
 * must run first, since it creates the root group and the queue.
 */
using System;
using System.Threading;
using UnityEngine;

public class TaskManager
{
	public class TaskGroup
	{
		internal TaskGroup parent;

		internal int count;

		public bool Pending
		{
			get
			{
				// CompareExchange with equal values atomically reads count, which worker threads
				// change.
				return 0 != Interlocked.CompareExchange(ref this.count, 0, 0);
			}
		}

		internal TaskGroup(TaskGroup _parent)
		{
			this.parent = _parent;
		}
	}

	internal class TaskWrapper
	{
		internal TaskGroup group;
		internal Action action;
		internal Action completeAction;

		internal TaskWrapper(TaskGroup _group, Action _action, Action _completeAction)
		{
			this.group = _group;
			this.action = _action;
			this.completeAction = _completeAction;
		}
	}

	private static TaskGroup rootGroup;

	private static WorkBatch<TaskWrapper> Complete;

	public static bool Pending
	{
		get
		{
			return TaskManager.rootGroup.Pending;
		}
	}

	public static void Init()
	{
		TaskManager.rootGroup = new TaskGroup(null);
		TaskManager.Complete = new WorkBatch<TaskWrapper>();
	}

	public static void Destroy()
	{
		TaskManager.WaitOnGroup(TaskManager.rootGroup);
	}

	public static void Update()
	{
		TaskManager.Complete.DoWork(delegate(TaskWrapper task)
		{
			if (task.completeAction != null)
			{
				task.completeAction();
				TaskManager.Release(task);
			}
		});
	}

	public static TaskGroup CreateGroup()
	{
		return new TaskGroup(TaskManager.rootGroup);
	}

	public static TaskGroup CreateGroup(TaskGroup _parent)
	{
		return new TaskGroup(_parent);
	}

	public static void Schedule(Action _execute, Action _complete)
	{
		TaskWrapper taskWrapper = new TaskWrapper(TaskManager.rootGroup, _execute, _complete);
		TaskManager.AddRef(taskWrapper);
		ThreadManager.AddSingleTask(new ThreadManager.TaskFunctionDelegate(TaskManager.RunTask), taskWrapper, null, false);
	}

	public static void Schedule(TaskGroup _group, Action _execute, Action _complete)
	{
		TaskWrapper taskWrapper = new TaskWrapper(_group, _execute, _complete);
		TaskManager.AddRef(taskWrapper);
		ThreadManager.AddSingleTaskSafe(new ThreadManager.TaskFunctionDelegate(TaskManager.RunTask), taskWrapper, null, false);
	}

	public static void WaitOnGroup(TaskGroup _group)
	{
		// Waiting is limited to the main thread because Update, called here, runs the completion
		// actions that lower the counts.
		if (!ThreadManager.MainThreadRef.Equals(Thread.CurrentThread))
		{
			throw new Exception("xuiErrorMutliThreadedSafety");
		}
		TaskManager.Update();
		while (_group.Pending)
		{
			Thread.Sleep(1);
			TaskManager.Update();
		}
	}

	private static void RunTask(ThreadManager.TaskInfo _taskInfo)
	{
		TaskWrapper taskWrapper = _taskInfo.parameter as TaskWrapper;
		try
		{
			taskWrapper.action();
		}
		catch
		{
			// A throwing action still lowers its counts so waiters do not spin forever; its
			// completion action never runs.
			TaskManager.Release(taskWrapper);
			throw;
		}
		if (taskWrapper.completeAction != null)
		{
			TaskManager.Complete.Add(taskWrapper);
		}
		else
		{
			TaskManager.Release(taskWrapper);
		}
	}

	private static void AddRef(TaskWrapper task)
	{
		// Example: a task in a group from CreateGroup() raises that group to 1 and the root to 1,
		// and Release lowers both.
		for (TaskGroup taskGroup = task.group; taskGroup != null; taskGroup = taskGroup.parent)
		{
			int num = Interlocked.Increment(ref taskGroup.count);
		}
	}

	private static void Release(TaskWrapper task)
	{
		for (TaskGroup taskGroup = task.group; taskGroup != null; taskGroup = taskGroup.parent)
		{
			int num = Interlocked.Decrement(ref taskGroup.count);
		}
	}
}
