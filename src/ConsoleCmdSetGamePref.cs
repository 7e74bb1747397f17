/*
 * Sets one game preference from the console. The first argument names an EnumGamePrefs member, and
 * the second is parsed into that preference's type; the value is then stored and echoed back. Each
 * parse failure prints its own message and leaves the preference unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdSetGamePref : ConsoleCmdAbstract
{
    public override string[] GetCommands()
    {
        return new string[]
        {
            "SetGamePref",
            "sgp"
        };
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        // Exactly two arguments are required, so a value that contains spaces can't be given.
        if (_params.Count != 2)
        {
            SdtdConsole.Instance.Output("Wrong number of arguments, expected 2.");
        }
        else
        {
            EnumGamePrefs enumGamePrefs;
            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric text. For example,
                // "3" maps to the value 3 even if no member is defined for it.
                enumGamePrefs = (EnumGamePrefs)Enum.Parse(typeof(EnumGamePrefs), _params[0]);
            }
            catch (Exception)
            {
                SdtdConsole.Instance.Output("Could not parse enum " + _params[0]);
                return;
            }

            object obj;
            try
            {
                // The parse depends on the preference's type, so an exception means the text
                // doesn't fit that type.
                obj = GamePrefs.Parse(enumGamePrefs, _params[1]);
            }
            catch (Exception)
            {
                SdtdConsole.Instance.Output("Could not parse value " + _params[1]);
                return;
            }
            GamePrefs.SetObject(enumGamePrefs, obj);
            SdtdConsole.Instance.Output(string.Format("Set {0} to {1}", enumGamePrefs, obj));
        }
    }

    public override string GetDescription()
    {
        return "Sets a GamePref.";
    }
}
