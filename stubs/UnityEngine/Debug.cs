// Stand-in for UnityEngine.Debug and LogType (engine log): lines go to standard output and to the
// Application log events.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        private static readonly object writeLock = new object();

        public static void Log(object _message)
        {
            // The trace handed to the log events is empty for Log, Warning and Error here; Unity
            // passes the calling stack trace.
            Write(LogType.Log, _message?.ToString() ?? "Null", string.Empty);
        }

        public static void LogWarning(object _message)
        {
            Write(LogType.Warning, _message?.ToString() ?? "Null", string.Empty);
        }

        public static void LogError(object _message)
        {
            Write(LogType.Error, _message?.ToString() ?? "Null", string.Empty);
        }

        public static void LogException(Exception _exception)
        {
            Write(LogType.Exception, _exception.GetType().FullName + ": " + _exception.Message, _exception.StackTrace ?? string.Empty);
        }

        private static void Write(LogType _type, string _text, string _trace)
        {
            lock (writeLock)
            {
                Console.Out.WriteLine(_text);
                if (_type == LogType.Exception && _trace.Length > 0)
                {
                    Console.Out.WriteLine(_trace);
                }
                Console.Out.Flush();
            }
            Application.RaiseLog(_text, _trace, _type);
        }
    }
}
