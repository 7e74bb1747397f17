/// <summary>Called when a timer ends, with the data the timer was given.</summary>
public delegate void TimerEventHandler(object _data);
