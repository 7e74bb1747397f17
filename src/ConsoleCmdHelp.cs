/*
 * Answers the help command. With no arguments it writes one line for each registered console
 * command: its names joined by commas, then its description. With an argument it looks that
 * command up and writes its help text, or its description when GetHelp returns null.
 */
using System.Collections.Generic;

/// <summary>
/// Lists the console's commands with their names and descriptions, or prints one command's help (its
/// description where it has none).
/// </summary>
public class ConsoleCmdHelp : ConsoleCmdAbstract
{
    public override string[] GetCommands()
    {
        return new string[] { "help" };
    }

    public override string GetDescription()
    {
        return "Lists the commands, or shows the help of one";
    }

    public override string GetHelp()
    {
        return "Usage:\n  help\n  help <command>";
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        if (_params.Count == 0)
        {
            foreach (IConsoleCommand command in SdtdConsole.Instance.GetCommands())
            {
                SdtdConsole.Instance.Output(string.Join(", ", command.GetCommands()) + " => " + command.GetDescription());
            }
            return;
        }
        // Only the first parameter is looked up; any further ones are ignored.
        IConsoleCommand found = SdtdConsole.Instance.GetCommand(_params[0], true);
        if (found == null)
        {
            SdtdConsole.Instance.Output("Command not found: " + _params[0]);
            return;
        }
        SdtdConsole.Instance.Output(found.GetHelp() ?? found.GetDescription());
    }
}
