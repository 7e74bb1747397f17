using System;
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdServerMessage : ConsoleCmdAbstract
{
    public override string[] GetCommands()
    {
        return new string[] { "servermessage" };
    }

    public override string GetDescription()
    {
        return "Writes a message to the log file of the application";
    }

    /// <summary>
    /// Only the first argument is sent. Further arguments are ignored.
    /// </summary>
    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        if (_params.Count < 1)
        {
            SdtdConsole.Instance.Output("Wrong number of arguments, expected 1, found " + (_params.Count).ToString() + ".");
        }
        else
        {
            string _msg = _params[0];
            // Sent as a Chat game message with a null first argument and empty strings for the
            // others.
            GameManager.Instance.GameMessageServer(null, EnumGameMessages.Chat, _msg, "", false, string.Empty, false);
        }
    }
}
