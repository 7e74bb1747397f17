/*
 * Implements the "zip" console command, which stores a text value from the second parameter into
 * one of two static ZiplineManager settings. The setting is chosen by a first parameter of
 * "cmdkey" or "zoomkey".
 */
using System.Collections.Generic;

public class ConsoleCmdZip : ConsoleCmdAbstract
{

    public ConsoleCmdZip()
    {
    }



	public override string[] GetCommands()
    {
		return new string[] { "zip" };
	}


	public override string GetDescription()
    {
		return "Used to set various variables for the zipline not exposed to players default:~";
	}

	public override string GetHelp()
    {
		return "";
	}

	public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
		SdtdConsole.Instance.Output("Sent from server");


		if(_params.Count == 0)
        {
			return;
        }

		string key = _params[0].ToLower();

		if(_params.Count == 1) 
        {
			if(key.Equals("cmdkey".ToLower())) 
				return;
			else
				return;
		}

		string value = "~";

		if(_params.Count > 1) 
        {
			value = _params[1];
		}

		// The key is matched case-insensitively and the value is stored exactly as typed. Any
		// other key is ignored without a message.
		if(_params[0].ToLower().Equals("cmdkey")) 
        {
			ZiplineManager.cmdKey = value;
			return;
		} else if(_params[0].ToLower().Equals("zoomkey")) 
        {
			ZiplineManager.zoomKey = value;
			return;
		}
	}
}
