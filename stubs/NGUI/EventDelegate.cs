// Stand-in for NGUI's EventDelegate (UI library): a callback in a list that a widget calls on its event.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback _call)
    {
        this.callback = _call;
    }

    public static EventDelegate Add(List<EventDelegate> _list, Callback _callback)
    {
        EventDelegate del = new EventDelegate(_callback);
        _list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> _list)
    {
        foreach (EventDelegate del in _list.ToArray())
        {
            del.callback();
        }
    }
}
