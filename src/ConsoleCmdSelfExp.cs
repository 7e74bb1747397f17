/*
 * Adds a given amount of experience to the local player. It refuses to run on a dedicated server,
 * and it rejects a missing, non-integer or negative amount with a console message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdSelfExp : ConsoleCmdAbstract
{
    public override string[] GetCommands()
    {
        return new string[1]
        {
      "selfexp"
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
            SdtdConsole.Instance.Output("Not enough parameters. Specify amount.");
        }
        else
        {
            // The player is fetched before the amount is parsed. Only the first argument is read,
            // and any extras are ignored.
            EntityPlayerLocal playerLocal = GameManager.Instance.World.GetLocalPlayer();
            int result;
            if (int.TryParse(_params[0], out result))
            {
                // Zero passes this check, so "selfexp 0" calls AddExp with 0.
                if (result < 0)
                {
                    SdtdConsole.Instance.Output("No Exp below 0..");
                    return;
                }
                playerLocal.AddExp(result);
            }
            else
                SdtdConsole.Instance.Output("The number you used is incorrect.");
        }
    }
    public override string GetDescription()
    {
        return "Adds XP to the player(XP BOOST)";
    }
}
