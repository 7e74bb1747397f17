using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the console connections: each sends lines and log lines its own way.
/// </summary>
public abstract class ConsoleConnectionAbstract : IConsoleConnection
{
    public abstract void SendLine(string _line);

    public abstract void SendLines(List<string> _output);

    public abstract void SendLog(string _text, string _trace, LogType _type);

    public abstract string GetDescription();

    /// <summary>Every log level is sent to a connection.</summary>
    protected bool IsLogLevelEnabled(LogType _type)
    {
        return true;
    }
}
