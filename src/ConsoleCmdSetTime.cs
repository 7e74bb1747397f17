/*
 * Sets the world clock from the console and then tells the blood-moon component about the jump.
 * One argument is "noon", "midnight" or a raw world-time number. Two or three arguments are a day,
 * an hour and an optional minute, which are range-checked and converted by
 * GameUtils.DayTimeToWorldTime. The resulting value is written to the world and echoed back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdSetTime : ConsoleCmdAbstract
{
    public override string[] GetCommands()
    {
        return new string[]
        {
            "SetTime",
            "st"
        };
    }

    public override string GetDescription()
    {
        return "This command sets the in-game time of day: noon, midnight, or an explicit day/hour/minute";
    }

    public override string GetHelp()
    {
        return "Usage:\r\n  st [now | noon | midnight | <day> <hour> [<min>]]\r\n" + "Use the 'noon' or 'midnight' to set the time to 12 PM or 12 AM on day 1. Use 'now' to use the spawn time.\r\n" + "Where <day> is the day number and <hour> is the hour in 24-hour format." + " The optional <min> parameter specifies the minute within the hour.";
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        // Starts at 0 and is overwritten on every path that reaches the assignment below.
        ulong gameTime = 0U;
        if (_params.Count == 1)
        {
            // Both keywords are case-insensitive and tied to day 1. Noon becomes day 1 at 12:00,
            // and midnight becomes day 2 at 00:00, which is the end of day 1.
            if (_params[0].ToLower().Equals("noon"))
                gameTime = GameUtils.DayTimeToWorldTime(1, 12, 0);
            else if (_params[0].ToLower().Equals("midnight"))
                gameTime = GameUtils.DayTimeToWorldTime(2, 0, 0);
            else if (!ulong.TryParse(_params[0], out gameTime))
            {
                // Any other word, including "now", fails the ulong parse and ends here. A
                // non-negative number is used directly as the world time, so "st 0" sets the clock
                // to 0.
                SdtdConsole.Instance.Output("The parameter is not valid: '" + _params[0] + "'");
                return;
            }
        }
        else if (_params.Count == 2 || _params.Count == 3)
        {
            int result1;
            if (!int.TryParse(_params[0], out result1))
            {
                SdtdConsole.Instance.Output("'" + _params[0] + "' is not a valid number.");
                return;
            }
            int result2;
            if (!int.TryParse(_params[1], out result2))
            {
                SdtdConsole.Instance.Output("'" + _params[1] + "' is not a valid number.");
                return;
            }
            // The minute defaults to 0 when only a day and an hour are given. For example, "st 3
            // 18" means day 3 at 18:00.
            int result3 = 0;
            if (_params.Count == 3 && !int.TryParse(_params[2], out result3))
            {
                SdtdConsole.Instance.Output("'" + _params[2] + "' is not a valid number.");
                return;
            }
            // Day must be at least 1, hour 0 to 23, and minute 0 to 59. The checks run only
            // after all given values parsed.
            if (result1 < 1)
            {
                SdtdConsole.Instance.Output("I don't think we have a Day 0... the first day would be day 1.");
                return;
            }
            if (result2 < 0 || result2 > 23)
            {
                SdtdConsole.Instance.Output("For simplicity sake, we only have 24-hour clocks, so providing an hour greater than 23 is invalid.");
                return;
            }
            if (result3 < 0 || result3 > 59)
            {
                SdtdConsole.Instance.Output("To keep in line with the game's time rules, you mcan't provide a 'minutes' value greater than 59.");
                return;
            }
            gameTime = GameUtils.DayTimeToWorldTime(result1, result2, result3);
        }
        else
        {
            SdtdConsole.Instance.Output("Wrong number of arguments, expected 1, 2 or 3, found " + (_params.Count).ToString() + ".");
            return;
        }

        // The new time is assigned first, and then TimeSeek is called on the AI director's
        // blood-moon component so that it works from the updated clock.
        GameManager.Instance.World.worldTime = gameTime;
        GameManager.Instance.World.aiDirector.BloodMoonComponent.TimeSeek();
        // The echo shows the raw world-time number, not a day and an hour.
        SdtdConsole.Instance.Output("Time set to " + (gameTime).ToString());
    }
}
