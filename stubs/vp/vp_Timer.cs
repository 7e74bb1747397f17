// Stand-in for UFPS's vp_Timer (first-person kit): runs a callback after a delay, a number of times at
// an interval, on the frame loop's time.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();

    private class Event
    {
        public Callback callback;

        public float dueTime;

        public int iterations;

        public float interval;
    }

    private static vp_Timer instance;

    private readonly List<Event> events = new List<Event>();

    /// <summary>Calls _callback after _delay seconds, _iterations times in all, _interval seconds apart.</summary>
    public static void In(float _delay, Callback _callback, int _iterations, float _interval)
    {
        if (instance == null)
        {
            instance = new GameObject("Timers").AddComponent<vp_Timer>();
        }
        instance.events.Add(new Event { callback = _callback, dueTime = Time.time + _delay, iterations = Mathf.Max(1, _iterations), interval = _interval });
    }

    protected void Update()
    {
        foreach (Event e in this.events.ToArray())
        {
            if (Time.time < e.dueTime)
            {
                continue;
            }
            e.callback();
            if (--e.iterations <= 0)
            {
                this.events.Remove(e);
            }
            else
            {
                e.dueTime = Time.time + e.interval;
            }
        }
    }
}
