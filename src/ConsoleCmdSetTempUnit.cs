/*
 * Switches the temperature-unit preference between Celsius and Fahrenheit. It then saves the
 * preferences, but only when a valid unit was given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdSetTempUnit : ConsoleCmdAbstract
{
    public override string[] GetCommands()
    {
        return new string[]
        {
      "SetTempUnit",
      "stu"
        };
    }

    public override string GetDescription()
    {
        return "This command sets the in-game temperature unit: Celsius or Fahrenheit";
    }

    public override int DefaultPermissionLevel
    {
        get { return 1000; }
    }

    public override string GetHelp()
    {
        return "Usage:\r\n  stu [fahrenheit | F | celsius | C]\r\n  stu [degreesF | F | degreesC | C]";
    }

    public override bool IsExecuteOnClient
    {
        get { return true; }
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        if (_params.Count == 1)
        {
            // Only the full words are matched, after lowercasing, so "Celsius" and "FAHRENHEIT"
            // work. Short forms such as "F" or "C" fall through to the invalid branch.
            if (_params[0].ToLower() == "fahrenheit")
            {
                // The preference is a Celsius flag, so Fahrenheit is stored as false.
                GamePrefs.SetObject(EnumGamePrefs.OptionsTempCelsius, false);
                SdtdConsole.Instance.Output("Setting temperature units to Fahrenheit.");
            }
            else if (_params[0].ToLower() == "celsius")
            {
                GamePrefs.SetObject(EnumGamePrefs.OptionsTempCelsius, true);
                SdtdConsole.Instance.Output("Setting temperature units to Celsius.");
            }
            else
            {
                SdtdConsole.Instance.Output("The parameter is not valid: '" + _params[0] + "'");
                return;
            }
        }
        else
        {
            SdtdConsole.Instance.Output("Wrong number of arguments, expected 1, found " + (_params.Count).ToString() + ".");
            return;
        }

        // Every error path returns before this point, so an invalid call never saves the
        // preferences.
        GamePrefs.Instance.Save();
    }
}
