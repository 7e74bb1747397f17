/// <summary>Handles the event of a timer that ran out, with the timer's data.</summary>
public delegate void TimerEventHandler(object _data);
