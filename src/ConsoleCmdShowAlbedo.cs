/*
 * Toggles the renderer's debug view between albedo and normal and reports the resulting state.
 */
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdShowAlbedo : ConsoleCmdAbstract
{
    public override bool IsExecuteOnClient
    {
        get { return true; }
    }

    public override string[] GetCommands()
    {
        return new string[2]
        {
      "ShowAlbedo",
      "sa"
        };
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        // Any view other than Albedo switches to Albedo, not only Normal. The output reads the
        // view back after setting it.
        Polarizer.SetDebugView(Polarizer.GetDebugView() == Polarizer.ViewEnums.Albedo ? Polarizer.ViewEnums.Normal : Polarizer.ViewEnums.Albedo);
        SdtdConsole.Instance.Output("Albedo " + (Polarizer.GetDebugView() == Polarizer.ViewEnums.Albedo ? "on" : "off"));
    }

    public override string GetDescription()
    {
        return "Toggles Albedo Mode.";
    }
}
