/*
 * Adds experience to one of the local player's skills, where the skill name may contain spaces.
 * Every argument except the last is joined into the name, and the last argument is the amount,
 * which must be a non-negative integer. An unknown skill stops the command before the amount is
 * parsed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdSelfSkillExp : ConsoleCmdAbstract
{
    public override string[] GetCommands()
    {
        return new string[] { "selfskillexp" };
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
        if (_params.Count < 2)
        {
            SdtdConsole.Instance.Output("Not enough parameters. Specify skill name and amount.");
        }
        else
        {
            EntityPlayerLocal playerLocal = GameManager.Instance.World.GetLocalPlayer();
            // num is the index of the last word of the name. For example, "selfskillexp Heavy
            // Armor 50" gives Count 3 and num 1, so the name is "Heavy Armor" and the amount is
            // read from index 2.
            int num = _params.Count - 2;
            string str = _params[0];
            for (int index = 1; index <= num; ++index)
                str = str + " " + _params[index];
            Skill skillByName = playerLocal.Skills.GetSkillByName(str);
            if (skillByName == null)
            {
                SdtdConsole.Instance.Output("Skill '" + str + "' is not a skill.");
            }
            else
            {
                int result;
                if (int.TryParse(_params[num + 1], out result))
                {
                    if (result < 0)
                    {
                        SdtdConsole.Instance.Output("No Exp below 0..");
                        return;
                    }
                    // The amount is passed with the player's own entity id and two true flags.
                    skillByName.AddExperience(result, true, playerLocal.entityId, true);
                }
                else
                    SdtdConsole.Instance.Output("The number you used is incorrect.");
            }
        }
    }

    public override string GetDescription()
    {
        return "Adds XP to the player's skill(XP BOOST)";
    }
}
