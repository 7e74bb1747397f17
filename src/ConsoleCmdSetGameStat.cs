/*
 * Sets one game stat from the console. The first argument names an EnumGameStats member, and the
 * second is converted by GameStats.Parse into that stat's type before it is stored and echoed. A
 * failure at either step prints its own message and leaves the stat untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdSetGameStat : ConsoleCmdAbstract
{
    public override string[] GetCommands()
    {
        return new string[2]
        {
      "SetGameStat",
      "sgs"
        };
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        // Exactly two arguments are required; a value with spaces would be split and rejected
        // here.
        if (_params.Count != 2)
        {
            SdtdConsole.Instance.Output("Wrong number of arguments, expected 2.");
        }
        else
        {
            EnumGameStats enumGameStats;
            try
            {
                // The name match is case-sensitive, and a numeric string is also accepted as the
                // enum's underlying value.
                enumGameStats = (EnumGameStats)Enum.Parse(typeof(EnumGameStats), _params[0]);
            }
            catch (Exception)
            {
                SdtdConsole.Instance.Output("Could not parse enum " + _params[0]);
                return;
            }

            object obj;
            try
            {
                obj = GameStats.Parse(enumGameStats, _params[1]);
            }
            catch (Exception)
            {
                SdtdConsole.Instance.Output("Could not parse value " + _params[1]);
                return;
            }
            // Reached only after both the name and the value have parsed, so nothing is written on
            // bad input.
            GameStats.SetObject(enumGameStats, obj);
            SdtdConsole.Instance.Output(string.Format("Set {0} to {1}", enumGameStats, obj));
        }
    }

    public override string GetDescription()
    {
        return "Sets a GameStat.";
    }
}
