public class TimerEventData {
    public object Data;
    private TimerEventHandler eventHandler;

    public event TimerEventHandler Event {
        add {
            eventHandler += value;
        }
        remove {
            eventHandler -= value;
        }
    }

    /// <summary>
    /// Does nothing when no handler is subscribed. Data is passed to the handlers as it is.
    /// </summary>
    public void HandleEvent() {
        if (eventHandler != null)
            eventHandler(Data);
    }
}
