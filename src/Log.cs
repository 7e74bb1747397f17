using System;
using UnityEngine;

/// <summary>
/// The game's log: each line gets a timestamp, the seconds since start and its level, and goes
/// through the engine's log to standard output and to Logger.Main's subscribers.
/// </summary>
public static class Log
{
    private static string Prefix(string _level)
    {
        return string.Format("{0:yyyy-MM-ddTHH:mm:ss} {1:0.000} {2} ", DateTime.Now, Time.realtimeSinceStartup, _level);
    }

    private static string Format(string _format, object[] _args)
    {
        return _args == null || _args.Length == 0 ? _format : string.Format(_format, _args);
    }

    public static void Out(string _format, params object[] _args)
    {
        Debug.Log(Prefix("INF") + Format(_format, _args));
    }

    public static void Warning(string _format, params object[] _args)
    {
        Debug.LogWarning(Prefix("WRN") + Format(_format, _args));
    }

    public static void Error(string _format, params object[] _args)
    {
        Debug.LogError(Prefix("ERR") + Format(_format, _args));
    }

    public static void Exception(Exception _e)
    {
        Debug.LogError(Prefix("EXC") + _e.GetType().FullName + ": " + _e.Message);
        Debug.LogException(_e);
    }
}
