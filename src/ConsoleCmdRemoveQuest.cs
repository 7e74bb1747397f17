/*
 * Removes a named quest from the local player's quest journal after checking that a quest class
 * with that name exists. It works on the local player, so it refuses to run on a dedicated server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdRemoveQuest : ConsoleCmdAbstract
{
    public override string[] GetCommands()
    {
        return new string[]
        {
            "removequest"
        };
    }

    public override bool IsExecuteOnClient
    {
        get { return true; }
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        if (GameManager.IsDedicatedServer)
        {
            SdtdConsole.Instance.Output("Execute this command from the ingame console.");
            return;
        }
        if (_params.Count < 1)
        {
            SdtdConsole.Instance.Output("Not enough parameters. Specify a questclass name.");
            return;
        }
        // The lookup only validates the name. The removal is given the raw first argument, not the
        // found class, and any extra arguments are ignored.
        QuestClass questClass = QuestClass.GetQuest(_params[0]);
        if (questClass == null)
        {
            SdtdConsole.Instance.Output(string.Format("No quest with the name '{0}' was found.", _params[0]));
            return;
        }
        XUiM_Player.GetPlayer().QuestJournal.ForceRemoveQuest(_params[0]);
    }
    public override string GetDescription()
    {
        return "Forcefully a quest from the player's journal.";
    }
}
