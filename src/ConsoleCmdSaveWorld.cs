/*
 * Saves the local player's data and then the world, but only on a server. Anywhere else the
 * command returns without a message.
 */
using System.Collections.Generic;
using UnityEngine;



public class ConsoleCmdSaveWorld : ConsoleCmdAbstract
{
    public override string[] GetCommands()
    {
        return new string[2] { "SaveWorld", "sw" };
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        if (!Steam.Network.IsServer)
            return;

        // Player data is saved before the world.
        GameManager.Instance.SaveLocalPlayerData();
        GameManager.Instance.SaveWorld();
        SdtdConsole.Instance.Output("World Saved.");
    }
    public override string GetDescription()
    {
        return "Forces the server to Save the current World.";
    }
}
