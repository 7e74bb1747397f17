/*
 * Reads or changes the target frame rate held by the game manager's frame limiter, where 0 means
 * unlimited. With no argument it reports the current value. With one argument it stores any
 * non-negative integer. Two or more arguments are rejected with a count message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdSetTargetFps : ConsoleCmdAbstract
{
    public override string[] GetCommands()
    {
        return new string[1] { "settargetfps" };
    }

    public override string GetDescription()
    {
        return "Gets or sets the target FPS for the game.";
    }

    public override string GetHelp()
    {
        return "Usage:\r\n settargetfps [<fps>]\r\n  <fps>          Specifies a new target FPS as a number between 30 or 300. Specify 0 to run unlimited.\r\nIf no parameter is provided, the current target FPS is displayed. Specify unlimited (0) to run unlimited. WARNING - this performance vs energy tradeoff is remebered on the machine for future executions.";
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        if (_params.Count == 0)
        {
            // Any value of 0 or below is shown as unlimited.
            int num = GameManager.Instance.waitForTargetFPS.TargetFPS;
            if (num > 0)
                SdtdConsole.Instance.Output("Current Target FPS is: " + (num).ToString());
            else
                SdtdConsole.Instance.Output("Current Target FPS is: unlimited");
        }
        else
        {
            if (_params.Count == 1)
            {
                int result;
                if (!int.TryParse(_params[0], out result))
                {
                    SdtdConsole.Instance.Output("'" + _params[0] + "' is not a valid number.");
                    return;
                }
                // Only negative values are rejected here. Values such as 10 or 1000 are stored as
                // given.
                if (result < 0)
                {
                    SdtdConsole.Instance.Output("FPS values below 0 are not allowed!");
                    return;
                }
                // The value is assigned before the echo, and the echo reports 0 as unlimited, just
                // as the read path does.
                GameManager.Instance.waitForTargetFPS.TargetFPS = result;
                if (result > 0)
                    SdtdConsole.Instance.Output("New Target FPS is: " + (result).ToString());
                else
                    SdtdConsole.Instance.Output("New Target FPS is: unlimited");
            }
            else
            {
                SdtdConsole.Instance.Output("Wrong number of arguments, expected 0 or 1, found " + (_params.Count).ToString() + ".");
                return;
            }
        }
    }
}
