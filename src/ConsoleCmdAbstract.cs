using System.Collections.Generic;

/// <summary>
/// Base of the console commands: no help text, runs on the server, open to everyone by default.
/// </summary>
public abstract class ConsoleCmdAbstract : IConsoleCommand
{
    public virtual bool IsExecuteOnClient
    {
        get { return false; }
    }

    public virtual int DefaultPermissionLevel
    {
        get { return 0; }
    }

    public abstract string[] GetCommands();

    public abstract void Execute(List<string> _params, CommandSenderInfo _senderInfo);

    public abstract string GetDescription();

    public virtual string GetHelp()
    {
        return null;
    }
}
