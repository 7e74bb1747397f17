using System;

/// <summary>
/// What the process's command line asks of the start: the dedicated server's settings file, or on
/// a client a lobby to join or a server to connect to.
/// </summary>
public class GameStartupHelper
{
    public bool bOpenMainMenuAfterAwake;
    public bool bJoinLobby;
    public ulong iLobbyToJoin;
    public bool bConnectToIP;
    public string sIPToConnect;
    public int iPortToConnect;
    public string sPasswordToConnect;
    /// <summary>The settings file named by -configfile=, or null.</summary>
    public string sConfigFile;

    public void Init()
    {
        // A dedicated server has no main menu to open.
        this.bOpenMainMenuAfterAwake = !GameManager.IsDedicatedServer;
        this.bJoinLobby = false;
        this.bConnectToIP = false;
        this.sPasswordToConnect = null;
        this.sConfigFile = null;
    }

    /// <summary>
    /// Reads -configfile=FILE, +connect HOST:PORT, +password PWD and +connect_lobby ID.
    /// </summary>
    public void ParseCommandLine(string[] _args)
    {
        for (int i = 0; i < _args.Length; i++)
        {
            string arg = _args[i];
            string next = i + 1 < _args.Length ? _args[i + 1] : null;
            if (arg.StartsWith("-configfile=", StringComparison.OrdinalIgnoreCase))
            {
                this.sConfigFile = arg.Substring("-configfile=".Length);
            }
            else if (arg == "+connect" && next != null)
            {
                int colon = next.LastIndexOf(':');
                int port;
                if (colon > 0 && int.TryParse(next.Substring(colon + 1), out port))
                {
                    this.bConnectToIP = true;
                    this.sIPToConnect = next.Substring(0, colon);
                    this.iPortToConnect = port;
                }
                i++;
            }
            else if (arg == "+password" && next != null)
            {
                this.sPasswordToConnect = next;
                i++;
            }
            else if (arg == "+connect_lobby" && next != null)
            {
                this.bJoinLobby = ulong.TryParse(next, out this.iLobbyToJoin);
                i++;
            }
        }
    }
}
