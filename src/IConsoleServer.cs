using UnityEngine;

/// <summary>
/// A console server: it gets every log line, and is disconnected at shutdown.
/// </summary>
public interface IConsoleServer
{
    void SendLog(string _text, string _trace, LogType _type);

    void Disconnect();
}
