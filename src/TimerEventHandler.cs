/// <summary>Handles the end of a UI timer, with the data the timer was given.</summary>
public delegate void TimerEventHandler(object _data);
