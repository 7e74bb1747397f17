// Stand-in for the engine's player loop (no public Unity type): the host program runs frames through
// it. It calls the components' messages in Unity's order: Awake and OnEnable when added to an active
// object, Start before the first Update, then each frame Update, coroutines, LateUpdate and the
// end-of-frame coroutines; OnDisable/OnDestroy on Destroy; OnApplicationQuit then OnDestroy at quit.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        private static volatile bool quitRequested;

        public static bool IsQuitRequested
        {
            get { return quitRequested; }
        }

        internal static void RequestQuit()
        {
            quitRequested = true;
        }

        /// <summary>Runs frames until Application.Quit is called, then runs the quit messages.</summary>
        public static void Run()
        {
            while (!quitRequested)
            {
                Stopwatch frame = Stopwatch.StartNew();
                RunFrame();
                int target = Application.targetFrameRate;
                int wait = target > 0 ? (int)(1000.0 / target - frame.Elapsed.TotalMilliseconds) : 0;
                Thread.Sleep(Math.Max(wait, 1));
            }
            Shutdown();
        }

        public static void RunFrame()
        {
            Time.BeginFrame();
            foreach (MonoBehaviour b in Snapshot())
            {
                if (b.isActiveAndEnabled && started.Add(b))
                {
                    Invoke(b, "Start", null);
                }
            }
            Network.Deliver();
            Physics.UpdateTriggers();
            // This stub never sends FixedUpdate; Unity sends it on each physics step before
            // Update.
            Each("Update");
            StepCoroutines(Coroutine.WakeReason.Frame);
            Each("LateUpdate");
            Render();
            StepCoroutines(Coroutine.WakeReason.EndOfFrame);
            Profiler.RecordFrame();
            // Due Destroy calls run only now, after rendering and the end-of-frame coroutines;
            // Unity destroys after the current Update loop but before rendering.
            float now = Time.time;
            List<Object> due;
            lock (pendingDestroys)
            {
                due = pendingDestroys.Where(p => p.Value <= now).Select(p => p.Key).ToList();
                pendingDestroys.RemoveAll(p => p.Value <= now);
            }
            foreach (Object obj in due)
            {
                obj.DestroyNow();
            }
            Time.EndFrame();
        }

        /// <summary>Each enabled camera's scripts get OnPreCull and OnPreRender (nothing is drawn), then the behaviours get OnGUI.</summary>
        private static void Render()
        {
            Camera[] cameras;
            lock (Object.live)
            {
                cameras = Object.live.OfType<Camera>().Where(c => !c.destroyed && c.isActiveAndEnabled).ToArray();
            }
            // Cameras come in the order Object.live yields them, not sorted by depth as in Unity,
            // and no OnPostRender follows, unlike Unity.
            foreach (Camera camera in cameras)
            {
                foreach (MonoBehaviour b in camera.GetComponents<MonoBehaviour>().Where(m => m.enabled))
                {
                    Invoke(b, "OnPreCull", null);
                    Invoke(b, "OnPreRender", null);
                }
            }
            // OnGUI runs once per frame with a Repaint event; Unity also calls it for Layout and
            // for each input event.
            Event.current = new Event { type = EventType.Repaint };
            GUILayout.Drawn.Clear();
            Each("OnGUI");
        }

        /// <summary>OnApplicationQuit on every behaviour, then every object is destroyed.</summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour b in Snapshot())
            {
                Invoke(b, "OnApplicationQuit", null);
            }
            List<GameObject> roots;
            lock (Object.live)
            {
                roots = Object.live.OfType<GameObject>().Where(g => g.transform.parent == null).ToList();
            }
            foreach (GameObject go in roots)
            {
                go.DestroyNow();
            }
            lock (pendingDestroys)
            {
                pendingDestroys.Clear();
            }
            quitRequested = false;
        }

        internal static void ScheduleDestroy(Object _obj, float _at)
        {
            lock (pendingDestroys)
            {
                pendingDestroys.Add(new KeyValuePair<Object, float>(_obj, _at));
            }
        }

        internal static void ComponentAdded(Component _comp)
        {
            if (_comp is MonoBehaviour b)
            {
                lock (behaviours)
                {
                    behaviours.Add(b);
                }
                if (b.gameObject.activeInHierarchy)
                {
                    Awaken(b);
                    if (b.enabled)
                    {
                        Invoke(b, "OnEnable", null);
                    }
                }
            }
        }

        internal static void ActivationChanged(Behaviour _behaviour, bool _wasActive)
        {
            if (!(_behaviour is MonoBehaviour b))
            {
                return;
            }
            if (b.gameObject.activeInHierarchy && !awoken.Contains(b))
            {
                Awaken(b);
            }
            bool now = b.isActiveAndEnabled;
            if (now && !_wasActive)
            {
                Invoke(b, "OnEnable", null);
            }
            else if (!now && _wasActive)
            {
                Invoke(b, "OnDisable", null);
            }
        }

        internal static void ComponentDestroyed(Component _comp)
        {
            if (!(_comp is MonoBehaviour b))
            {
                return;
            }
            if (b.isActiveAndEnabled)
            {
                Invoke(b, "OnDisable", null);
            }
            if (awoken.Contains(b))
            {
                Invoke(b, "OnDestroy", null);
            }
            b.StopAllCoroutines();
            lock (behaviours)
            {
                behaviours.Remove(b);
            }
            awoken.Remove(b);
            started.Remove(b);
        }

        private static void Awaken(MonoBehaviour _b)
        {
            awoken.Add(_b);
            Invoke(_b, "Awake", null);
        }

        private static List<MonoBehaviour> Snapshot()
        {
            lock (behaviours)
            {
                return behaviours.ToList();
            }
        }

        /// <summary>Sends a message with its argument to every active behaviour (the network's messages).</summary>
        internal static void Broadcast(string _message, object _arg)
        {
            foreach (MonoBehaviour b in Snapshot())
            {
                if (b.isActiveAndEnabled)
                {
                    Invoke(b, _message, _arg);
                }
            }
        }

        private static void Each(string _message)
        {
            foreach (MonoBehaviour b in Snapshot())
            {
                if (b.isActiveAndEnabled && started.Contains(b))
                {
                    Invoke(b, _message, null);
                }
            }
        }

        private static void StepCoroutines(Coroutine.WakeReason _reason)
        {
            foreach (MonoBehaviour b in Snapshot())
            {
                if (!b.isActiveAndEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    // Unity keeps running the coroutines of a disabled behaviour on an active object.
                }
                else if (!b.gameObject.activeInHierarchy || b.destroyed)
                {
                    continue;
                }
                foreach (Coroutine co in b.coroutines.ToArray())
                {
                    try
                    {
                        co.Step(_reason);
                    }
                    catch (Exception e)
                    {
                        co.Stop();
                        Debug.LogException(e);
                    }
                }
            }
        }

        /// <summary>Calls a message by name, private or public, declared on the class or a base class.</summary>
        internal static void Invoke(object _target, string _name, object _arg)
        {
            MethodInfo method = FindMethod(_target.GetType(), _name);
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(_target, method.GetParameters().Length == 0 ? null : new[] { _arg });
                // Any message that returns an IEnumerator is started as a coroutine here, Update
                // included; Unity allows this only for some messages, such as Start.
                if (result is System.Collections.IEnumerator routine && _target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal static MethodInfo FindMethod(Type _type, string _name)
        {
            string key = _type.AssemblyQualifiedName + "::" + _name;
            lock (methodCache)
            {
                if (methodCache.TryGetValue(key, out MethodInfo cached))
                {
                    return cached;
                }
                MethodInfo found = null;
                for (Type t = _type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == _name && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                }
                methodCache[key] = found;
                return found;
            }
        }
    }
}
