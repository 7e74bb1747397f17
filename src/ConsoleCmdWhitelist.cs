/*
 * Implements the "whitelist" console command. Execute picks a sub command from the first parameter
 * and hands the full parameter list to HandleAdd or HandleRemove, or prints the current list. Add
 * and remove turn the second parameter into a player id before changing the whitelist held by the
 * game's admin tools. They first look up a client by name or entity id, and only then accept the
 * text as a raw steamId. All feedback goes to the console output buffer through SdtdConsole.Output
 * rather than being returned.
 */
using System.Collections.Generic;

public class ConsoleCmdWhitelist : ConsoleCmdAbstract
{

	public override string[] GetCommands()
    {
		return new string[] { "whitelist" };
	}

	public override string GetDescription()
    {
		return "add, remove and list whitelisted players";
	}

	public override string GetHelp()
    {
        return "Usage:\n  whitelist add name|entityId|steamId\n  whitelist remove name|entityId|steamId\n  whitelist list";
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        if (_params.Count >= 1)
        {
            // The sub command is matched case-insensitively by lowering it, but the error message
            // echoes the parameter as it was typed.
            string text = _params[0].ToLower();
            if (text == "add")
                HandleAdd(_params);
            else if (text == "remove")
                HandleRemove(_params);
            else if (text == "list")
                HandleList();
            else
                SdtdConsole.Instance.Output("Invalid sub command \"" + _params[0] + "\".");
		}
        else
            SdtdConsole.Instance.Output("Invalid arguments.  Type help for usage");
	}

	private void HandleAdd(List<string> par)
    {
        // par still holds the sub command at index 0, so "whitelist add Bob" arrives as two
        // entries. Any extra or missing argument is rejected before a lookup is tried.
        if (par.Count != 2) {
            SdtdConsole.Instance.Output("Invalid number of arguments. Expected 2, found " + par.Count + ".");
            return;
        }
        string playerId = string.Empty;
        // The client lookup comes first, so a name or entity id that it resolves wins. Only when
        // it returns null is the text checked as a steamId, which still lets a player the lookup
        // does not find be added by id.
        ClientInfo clientInfo = ConsoleHelper.ParseParamIdOrName(par[1], true, false);
        if (clientInfo != null) {
            playerId = clientInfo.playerId;
        }
        else if (ConsoleHelper.ParseParamSteamIdValid(par[1])) {
            playerId = par[1];
        }
        else {
            SdtdConsole.Instance.Output("Invalid name, entity id or steamId: " + par[1]);
            return;
        }
        GameManager.Instance.adminTools.AddWhitelist(playerId, true);
        SdtdConsole.Instance.Output(string.Format("Added player with SteamId {0} to the whitelist.", playerId));
    }

    private void HandleRemove(List<string> par)
    {
        if (par.Count != 2) {
            SdtdConsole.Instance.Output("Invalid number of arguments. Expected 2, found " + par.Count + ".");
            return;
        }
        string playerId = string.Empty;
        // Uses the same resolution order as HandleAdd: client lookup first, then the raw steamId
        // check.
        ClientInfo clientInfo = ConsoleHelper.ParseParamIdOrName(par[1], true, false);
        if (clientInfo != null) {
            playerId = clientInfo.playerId;
        }
        else if (ConsoleHelper.ParseParamSteamIdValid(par[1])) {
            playerId = par[1];
        }
        else {
            SdtdConsole.Instance.Output("Invalid name, entity id or steamId: " + par[1]);
            return;
        }
        GameManager.Instance.adminTools.RemoveWhitelist(playerId, true);
        SdtdConsole.Instance.Output(string.Format("Removed player with steam id {0} from the whitelist.", playerId));
    }

    private void HandleList()
    {
        SdtdConsole.Instance.Output("Whitelisted players:");
        // Each entry prints its steamId, and the player name is appended only when a client with
        // that id is found. For example, the output is "   id, name" for a found client and "
        // id" otherwise.
        for (int i = 0; i < GameManager.Instance.adminTools.GetWhitelisted().Count; i++) {
            AdminToolsClientInfo adminToolsClientInfo = GameManager.Instance.adminTools.GetWhitelisted()[i];
            ClientInfo clientInfoForPlayerId = ConnectionManager.Instance.GetClientInfoForPlayerId(adminToolsClientInfo.SteamID);
            if (clientInfoForPlayerId != null) {
                SdtdConsole.Instance.Output(string.Format("   {0}, {1}", adminToolsClientInfo.SteamID, clientInfoForPlayerId.playerName));
            } else {
                SdtdConsole.Instance.Output(string.Format("   {0}", adminToolsClientInfo.SteamID));
            }
        }
    }
}
