using System.Collections.Generic;

/// <summary>
/// A console command: its names, what it does with its arguments, and who may run it.
/// </summary>
public interface IConsoleCommand
{
    int DefaultPermissionLevel { get; }

    string[] GetCommands();

    void Execute(List<string> _params, CommandSenderInfo _senderInfo);

    string GetDescription();

    string GetHelp();
}
