/*
 * Schedules asset, asset-bundle, file and coroutine loads, and counts how many are still
 * outstanding per group. Each LoadAsset, LoadFile or AddTask call increments its LoadGroup and
 * every ancestor. The task is then either started through ProcessLoadTask or, when deferred,
 * parked in s_adhocLoadingTasks. Update, called repeatedly after Init, releases parked tasks into
 * s_pendingTasks up to a cap of 64, then passes the batch to UpdateRequest. UpdateRequest requeues
 * tasks that are still pending and completes the rest, decrementing their group chain. On a
 * dedicated server, loads run synchronously and group counters are never touched.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LoadManager
{
	/// <summary>
	/// The contract each task keeps: Load starts the work and returns false if nothing could be
	/// started. Pending stays true until Complete may be called, Update runs on each pass while the
	/// task is pending, and Complete delivers the result.
	/// </summary>
	public interface LoadTask
	{
		bool Pending { get; }
		LoadManager.LoadGroup Group { get; }

		bool Load();
		void LoadSync();
		void Update();
		void Complete();
	}

	public class LoadGroup
	{
		internal LoadGroup m_parent;
		/// <summary>
		/// Counts outstanding tasks in this group and in all its descendants, because notifications
		/// walk up the m_parent chain.
		/// </summary>
		internal int m_pending;

		internal LoadGroup(LoadGroup _parent)
		{
			m_parent = _parent;
			m_pending = 0;
		}

		public bool Pending
		{
			get
			{
				// CompareExchange with equal values reads the counter atomically without changing
				// it.
				return System.Threading.Interlocked.CompareExchange(ref m_pending, 0, 0) != 0;
			}
		}

		internal void NotifyPending()
		{
			// On a dedicated server loads finish synchronously, so nothing is counted.
			if(GameManager.IsDedicatedServer)
			{
				return;
			}
			// Example: a task in group G, which sits under the default group, raises both counters
			// to 1. Its completion lowers both back to 0, and LoadManager.Pending turns false.
			for(var group = this; group != null; group = group.m_parent)
			{
				System.Threading.Interlocked.Increment(ref group.m_pending);
			}
		}

		internal void NotifyCompleted()
		{
			if(GameManager.IsDedicatedServer)
			{
				return;
			}
			for(var group = this; group != null; group = group.m_parent)
			{
				System.Threading.Interlocked.Decrement(ref group.m_pending);
			}
		}
	}

    public delegate void CompletionCallback();
    public delegate void FileLoadCallback(byte[] content);

    internal class SinglePending : LoadTask
	{
		private LoadGroup m_group;
		private string m_path;
		private System.Action<Object> m_callback;
		private ResourceRequest m_request;
		private System.Type m_type;

		public SinglePending(LoadGroup _group, string _path, System.Action<Object> _callback)
		{
			m_group = _group;
			m_path = _path;
			m_callback = _callback;
			m_type = null;
		}

		public SinglePending(LoadGroup _group, string _path, System.Type _type, System.Action<Object> _callback)
		{
			m_group = _group;
			m_path = _path;
			m_callback = _callback;
			m_type = _type;
		}

		public bool Pending
		{
			// False before Load has created a request, so a task that never started reads as
			// finished.
			get { return m_request != null && !m_request.isDone; }
		}

		public LoadGroup Group
		{
			get { return m_group; }
		}

		public bool Load()
		{
			if(m_type != null)
			{
				m_request = Resources.LoadAsync(m_path, m_type);
			}
			else
			{
				m_request = Resources.LoadAsync(m_path);
			}
			// A null request sends the task down ProcessLoadTask's failure path, where Complete
			// passes null to the callback.
			return m_request != null;
		}

		public void LoadSync()
		{
			// With no type given, Resources.Load returns whatever asset lives at the path.
			Object _obj = m_type != null ? Resources.Load(m_path, m_type) : Resources.Load(m_path);
			if(m_callback != null)
			{
				m_callback(_obj);
			}
		}

		public void Update()
		{
		}

		public void Complete()
		{
			// Stops a result from being delivered before the request has finished.
			if(Pending)
			{
				throw new System.Exception("Completing request that isn't finished");
			}

			if(m_callback != null)
			{
				if(m_request != null)
				{
					m_callback(m_request.asset);
				}
				else
				{
					m_callback(null);
				}
			}
		}
	}

	internal class MultiPending : LoadTask
	{
		private LoadGroup m_group;
		private System.Collections.IEnumerator m_task;
		private bool m_complete;
		private CompletionCallback m_completionCallback;
		
		public MultiPending(LoadGroup _group, System.Collections.IEnumerator _task, CompletionCallback _callback)
		{
			m_task = _task;
			m_group = _group;
			m_completionCallback = _callback;
		}

		public bool Pending
		{
			// Starts out true, so the first pass through UpdateRequest advances the iterator
			// instead of completing the task.
			get { return !m_complete; }
		}

		public LoadGroup Group
		{
			get { return m_group; }
		}

		public bool Load()
		{
			return true;
		}

		public void LoadSync()
		{
			// AddTask queues this task straight into the batch and never goes through
			// ProcessLoadTask, whose dedicated-server path is the caller of LoadSync.
			throw new System.Exception("Loading multipending task does not work with dedi server.");
		}

		public void Update()
		{
			// Example: an iterator that yields twice advances on the first two passes. On the
			// third pass MoveNext returns false, which sets m_complete, and the callback runs on
			// the fourth.
			m_complete = !m_task.MoveNext();
		}

		public void Complete()
		{
			if(m_completionCallback != null)
			{
				m_completionCallback();
			}
		}
	}

	internal class AsynAssetBundlePending : LoadTask
	{
		private LoadGroup m_group;
		private AssetBundle m_bundle;
		private string m_name;
		private AssetBundleRequest m_request;
		private System.Action<Object> m_callback;
		
		public AsynAssetBundlePending(LoadGroup _group, AssetBundle _bundle,  string _assetName, System.Action<Object> _callback)
		{
			m_group = _group;
			m_bundle = _bundle;
			m_name = _assetName;
			m_request = null;
			m_callback = _callback;
		}

		public bool Pending
		{
			get { return !m_request.isDone; }
		}

		public LoadGroup Group
		{
			get { return m_group; }
		}

		public bool Load()
		{
			m_request = m_bundle.LoadAssetAsync(m_name);
			return m_request != null;
		}

		public void LoadSync()
		{
			Object _obj = m_bundle.LoadAsset(m_name);
			if(m_callback != null)
			{
				m_callback(_obj);
			}
		}

		public void Update()
		{
		}

		public void Complete()
		{
			if(Pending)
			{
				throw new System.Exception("Completing request that isn't finished");
			}

			if(m_callback != null)
			{
				if(m_request != null)
				{
					m_callback(m_request.asset);
				}
				else
				{
					m_callback(null);
				}
			}
		}
	}

	/// <summary>
	/// UpdateRequest held as a delegate. Init sets it and every Update passes it to DoWork.
	/// </summary>
	private static System.Action<LoadTask> s_workProcessor;
	private static LoadGroup s_defaultLoadGroup;
	private static WorkBatch<LoadTask> s_pendingTasks;
    /// <summary>
    /// Deferred tasks, already counted as pending in their groups. Every access takes a lock on
    /// this list.
    /// </summary>
    private static List<LoadTask> s_adhocLoadingTasks;

	public static bool Pending
	{
		get
		{
			return s_defaultLoadGroup.Pending;
		}
	}

	public static LoadGroup DefaultLoadGroup
	{
		get
		{
			return s_defaultLoadGroup;
		}
	}

	/// <summary>
	/// Must run before any load call or Update, because they use the objects created here.
	/// </summary>
	public static void Init()
	{
		s_defaultLoadGroup = new LoadGroup(null);
		s_pendingTasks = new WorkBatch<LoadTask>();
        s_adhocLoadingTasks = new List<LoadTask>();
		s_workProcessor = UpdateRequest;
	}

	public static void Update()
	{
        lock (s_adhocLoadingTasks)
        {
            // handle breaking down loading tasks.
            // Only process up to 64 workers at a time. mainly for loading chunk tasks
            int processingTasksCount = s_pendingTasks.Count();
            if (s_adhocLoadingTasks.Count > 0 && processingTasksCount < 64)
            {
                // Example: if s_pendingTasks reports 50 and 30 tasks are deferred, min(14, 30) =
                // 14 are released and 16 wait for later calls.
                int countToProcess = Mathf.Min(64 - processingTasksCount, s_adhocLoadingTasks.Count);
                for (int i = 0; i < countToProcess; i++)
                {
                    LoadTask _task = s_adhocLoadingTasks[i];
                    ProcessLoadTask(_task.Group, _task);
                }
                // Released tasks are removed from the front in one step after the loop, so the
                // loop's indices stay valid.
                s_adhocLoadingTasks.RemoveRange(0, countToProcess);
            }
        }
		s_pendingTasks.DoWork(s_workProcessor);
	}

	/// <summary>
	/// Processor for s_pendingTasks. A pending task gets its Update and goes back into the batch. A
	/// finished one delivers its result and then decrements its group chain.
	/// </summary>
	public static void UpdateRequest(LoadTask _request)
	{
		if(_request.Pending)
		{
			_request.Update();
			s_pendingTasks.Add(_request);
		}
		else
		{
			_request.Complete();
			_request.Group.NotifyCompleted();
		}
	}

	public static void Destroy()
	{
		// Clears only the batch; deferred tasks and group counters are left as they are.
		s_pendingTasks.Clear();
	}

	public static LoadGroup CreateGroup()
	{
		// A group created without a parent sits under the default group, so LoadManager.Pending
		// covers it.
		return new LoadGroup(s_defaultLoadGroup);
	}

	public static LoadGroup CreateGroup(LoadGroup _parent)
	{
		return new LoadGroup(_parent);
	}

	public static void LoadAsset(LoadGroup _lg, string _assetPath, System.Action<Object> _callback, bool _deferLoading = false)
	{
		var _task = new SinglePending(_lg, _assetPath, _callback);
		// Counted before queueing, so the group reads as pending while the task waits in the
		// deferred list.
		_lg.NotifyPending();
        if (_deferLoading)
		{
            lock (s_adhocLoadingTasks)
            {
                s_adhocLoadingTasks.Add(_task);
            }
        }
		else
		{
			ProcessLoadTask(_lg, _task);
		}
	}


	public static void LoadAsset(LoadGroup _lg, AssetBundle _bundle, string _assetName, System.Action<Object> _callback, bool _deferLoading = false)
	{
		var _task = new AsynAssetBundlePending(_lg, _bundle, _assetName, _callback);
		_lg.NotifyPending();
        if (_deferLoading)
		{
            lock (s_adhocLoadingTasks)
            {
                s_adhocLoadingTasks.Add(_task);
            }
        }
		else
		{
			ProcessLoadTask(_lg, _task);
		}
	}

	public static void LoadAsset(LoadGroup _lg, string _assetPath, System.Type _type, System.Action<Object> _callback, bool _deferLoading = false)
	{
		var _task = new SinglePending(_lg, _assetPath, _type, _callback);
		_lg.NotifyPending();
        if (_deferLoading)
		{
            lock (s_adhocLoadingTasks)
            {
                s_adhocLoadingTasks.Add(_task);
            }
        }
		else
		{
			ProcessLoadTask(_lg, _task);
		}
	}

	/// <summary>
	/// Coroutine tasks skip ProcessLoadTask and go straight into the batch, so they are never
	/// loaded synchronously.
	/// </summary>
	public static void AddTask(LoadGroup _lg, System.Collections.IEnumerator _task, CompletionCallback _callback)
	{
		_lg.NotifyPending();
		s_pendingTasks.Add(new MultiPending(_lg, _task, _callback));
	}

    public class FileLoadTask : LoadTask
	{
		private LoadGroup m_group;
		/// <summary>
		/// Volatile, so Pending sees the value that DoTask writes.
		/// </summary>
		private volatile bool m_done;
		private string m_path;
		private FileLoadCallback m_callback;
		private byte[] m_content;

		public FileLoadTask(LoadGroup _lg, string _path, FileLoadCallback _callback)
		{
			m_group = _lg;
			m_path = _path;
			m_callback = _callback;
		}

		public bool Pending
		{
			get { return !m_done; }
		}

		public LoadGroup Group
		{
			get { return m_group; }
		}

		public bool Load()
		{
			// Load always reports success, so the task is queued and polled until DoTask sets
			// m_done.
			ThreadManager.AddSingleTask(DoTask, null, null, false);
			return true;
		}

		public void LoadSync()
		{
			// A read error is logged and leaves m_content null, so the callback receives null.
			try
			{
				m_content = System.IO.File.ReadAllBytes(m_path);
			}
			catch(System.Exception _e)
			{
				Log.Out("FileLoadTask:DoTask: Error loading file: " + _e.Message);
				Log.Out(_e.StackTrace);
			}
			if(m_callback != null)
			{
				m_callback(m_content);
			}
		}

		public void Update()
		{
		}

		public void Complete()
		{
			if(m_done)
			{
				if(m_callback != null)
				{
					m_callback(m_content);
				}
			}
			else
			{
				throw new System.Exception("Completing request that isn't finished");
			}
		}

		private void DoTask(ThreadManager.TaskInfo _task)
		{
			try
			{
				m_content = System.IO.File.ReadAllBytes(m_path);
			}
			catch(System.Exception _e)
			{
				Log.Out("FileLoadTask:DoTask: Error loading file: " + _e.Message);
				Log.Out(_e.StackTrace);
			}
			// Set even after an error, so the task still completes and its group is decremented.
			m_done = true;
		}
	}

	public static void LoadFile(LoadGroup _lg, string _path, FileLoadCallback _callback)
	{
		var _task = new FileLoadTask(_lg, _path, _callback);
		_lg.NotifyPending();
		ProcessLoadTask(_lg, _task);
	}

	public static void LoadFileSync(LoadGroup _lg, string _path, FileLoadCallback _callback)
	{
		var _task = new FileLoadTask(_lg, _path, _callback);
		// Reads the file at once and calls back without touching any group counter.
		_task.LoadSync();
	}

	private static void ProcessLoadTask(LoadGroup _lg, LoadTask _task)
    {
        // On a dedicated server the callback fires before this method returns; no counters were
        // raised for the task.
        if (GameManager.IsDedicatedServer)
		{
			_task.LoadSync();
			return;
		}
		
		if(_task.Load())
		{
			s_pendingTasks.Add(_task);
		}
		else
		{
			// If starting fails, the group is decremented first and then Complete delivers the
			// result, which is null for resource requests.
			_lg.NotifyCompleted();
			_task.Complete();
		}
	}
}
