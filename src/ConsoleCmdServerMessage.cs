/*
 * Broadcasts a chat message from the server to every player. The message is built from all the
 * arguments.
 */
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
        return "Sends a chat message from the server to every player";
    }

    /// <summary>
    /// All the arguments, joined by spaces, are the message.
    /// </summary>
    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        if (_params.Count < 1)
        {
            // Any count of one or more is accepted, so this message appears only for an empty
            // call.
            SdtdConsole.Instance.Output("Wrong number of arguments, expected 1, found " + (_params.Count).ToString() + ".");
        }
        else
        {
            string _msg = string.Join(" ", _params.ToArray());
            // The sender is null and the other strings are empty, so the line goes out as a chat
            // message from the server rather than from a player.
            GameManager.Instance.GameMessageServer(null, EnumGameMessages.Chat, _msg, "", false, string.Empty, false);
        }
    }
}
