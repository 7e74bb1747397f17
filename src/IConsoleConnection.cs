using System.Collections.Generic;

/// <summary>
/// A remote console session that receives the output of the commands it sent.
/// </summary>
public interface IConsoleConnection
{
    void SendLines(List<string> _output);

    string GetDescription();
}
