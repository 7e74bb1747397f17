using System;
using UnityEngine;

/// <summary>
/// Hands every line the engine logs, from any thread, on to the subscribers of LogCallbacks.
/// </summary>
public class Logger
{
    public delegate void LogCallbackDelegate(string _text, string _trace, LogType _type);

    public static readonly Logger Main = new Logger();

    public event LogCallbackDelegate LogCallbacks;

    private Logger()
    {
        Application.logMessageReceivedThreaded += this.OnLogMessage;
    }

    private void OnLogMessage(string _text, string _trace, LogType _type)
    {
        LogCallbackDelegate callbacks = this.LogCallbacks;
        if (callbacks == null)
        {
            return;
        }
        foreach (LogCallbackDelegate callback in callbacks.GetInvocationList())
        {
            try
            {
                callback(_text, _trace, _type);
            }
            catch (Exception)
            {
                // A failing subscriber must not stop the others or log again from inside the log.
            }
        }
    }
}
