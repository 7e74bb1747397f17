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

        public static bool isDebugBuild
        {
            get { return false; }
        }

        public static void Log(object _message)
        {
            Write(LogType.Log, _message?.ToString() ?? "Null", string.Empty);
        }

        public static void LogFormat(string _format, params object[] _args)
        {
            Log(string.Format(_format, _args));
        }

        public static void LogWarning(object _message)
        {
            Write(LogType.Warning, _message?.ToString() ?? "Null", string.Empty);
        }

        public static void LogWarningFormat(string _format, params object[] _args)
        {
            LogWarning(string.Format(_format, _args));
        }

        public static void LogError(object _message)
        {
            Write(LogType.Error, _message?.ToString() ?? "Null", string.Empty);
        }

        public static void LogErrorFormat(string _format, params object[] _args)
        {
            LogError(string.Format(_format, _args));
        }

        public static void LogException(Exception _exception)
        {
            Write(LogType.Exception, _exception.GetType().FullName + ": " + _exception.Message, _exception.StackTrace ?? string.Empty);
        }

        public static void Assert(bool _condition)
        {
            if (!_condition)
            {
                Write(LogType.Assert, "Assertion failed", Environment.StackTrace);
            }
        }

        public static void DrawLine(Vector3 _start, Vector3 _end)
        {
        }

        public static void DrawLine(Vector3 _start, Vector3 _end, Color _color)
        {
        }

        public static void DrawLine(Vector3 _start, Vector3 _end, Color _color, float _duration)
        {
        }

        public static void DrawRay(Vector3 _start, Vector3 _dir)
        {
        }

        public static void DrawRay(Vector3 _start, Vector3 _dir, Color _color)
        {
        }

        public static void DrawRay(Vector3 _start, Vector3 _dir, Color _color, float _duration)
        {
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
