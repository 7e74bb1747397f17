/*
 * Checks, and optionally repairs, the density data of one loaded chunk chosen by world X and Z.
 * With two integer arguments it runs a check and reports how many mismatches were found, with the
 * details going to the log. A third argument, which must be "repair" in any letter case, runs the
 * repair instead and marks the chunk modified when the repair succeeds. Every exception, including
 * any thrown by the chunk calls, is caught and written to the log rather than the console.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdRepairChunkDensity : ConsoleCmdAbstract
{
    public override string GetDescription()
    {
        return "This console command is a debug tool for diagnosing issues with the chunk density data.";
    }

    public override string GetHelp()
    {
        return "Usage: chunkrepairdensity <x> <z> [<repair>]\r\nThe X,Z coordinates must be the world coordinates in chunk-local space.\r\nRunning without the <repair> argument will perform a check only.\r\nUsing the argument \"repair\" will perform chunk repair if mismatches are found.\r\n\r\nNOTE: This does not oeprate on chunk the player is currently standing in.";
    }

    public override string[] GetCommands()
    {
        return new string[2]
        {
      "chunkrepairdensity",
      "crd"
        };
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        try
        {
            // A count outside 2 to 3 is rejected before any parsing. For example, "crd 5" and "crd
            // 1 2 repair x" both print the count message.
            if (_params.Count < 2 || _params.Count > 3)
            {
                SdtdConsole.Instance.Output("Wrong number of arguments, expected 2 or 3, found " + (_params.Count).ToString() + ".");
                return;
            }
            int result1;
            int result2;
            if (!int.TryParse(_params[0], out result1) || !int.TryParse(_params[1], out result2))
            {
                SdtdConsole.Instance.Output("Arguments must be integers.");
            }
            else
            {
                // Y is fixed at 0, so only X and Z choose the chunk. A chunk that isn't loaded
                // gives null here, and nothing is checked.
                Chunk chunkFromWorldPos = GameManager.Instance.World.GetChunkFromWorldPos(result1, 0, result2) as Chunk;
                if (chunkFromWorldPos == null)
                {
                    SdtdConsole.Instance.Output("Chunk is not loaded.");
                }
                else
                {
                    // This coordinate label is reused in every report, for example "16, -32".
                    string str = result1.ToString() + ", " + result2.ToString();
                    if (_params.Count == 3)
                    {
                        // The comparison ignores case, so "REPAIR" also works. Any other third
                        // word aborts before anything is checked.
                        if (!string.Equals(_params[2], "repair", StringComparison.OrdinalIgnoreCase))
                        {
                            SdtdConsole.Instance.Output("Argument [3] if provided, must be the value \"repair\". Operation aborted.");
                        }
                        else if (chunkFromWorldPos.RepairDensities())
                        {
                            // The chunk is flagged as modified only when the repair succeeds. On
                            // failure the flag is left as it was and the log holds the errors that
                            // remain.
                            chunkFromWorldPos.isModified = true;
                            SdtdConsole.Instance.Output("Mismatch detected at " + str + ", repaired.");
                        }
                        else
                            SdtdConsole.Instance.Output("Mismatch detected at " + str + ", See log for details on errors that could not be repaired.");
                    }
                    else
                    {
                        // The console receives only the count from this list. The per-mismatch
                        // details go to the log.
                        List<Chunk.DensityMismatchInformation> densityMismatchInformationList = chunkFromWorldPos.CheckDensities(true);
                        if (densityMismatchInformationList.Count > 0)
                            SdtdConsole.Instance.Output("Detected " + (densityMismatchInformationList.Count).ToString() + " mismatches (see log for full details) at " + str + ".");
                        else
                            SdtdConsole.Instance.Output("No mismatches detected at " + str + ".");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Exceptions go to the game log, not the console, so the caller sees no console output
            // when one occurs.
            Log.Out("Exception: " + ex);
        }
    }
}
