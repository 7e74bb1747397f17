/*
 * Creates console commands by reflection from the game and mod assemblies, runs command lines
 * against them, and forwards Unity log messages to registered console servers. TokenizeCommand
 * splits a line into tokens, the first token is looked up by any of a command's names, and the
 * remaining tokens go to that command's Execute, which writes into the shared output list through
 * Output. ExecuteSync runs on the caller's thread and returns that list. ExecuteAsync only queues
 * the line; each Update call later runs one queued line and sends its output back to the
 * connection that queued it. The output and token lists are reused between calls, so a returned
 * list is only valid until the next command runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Threading;

public class SdtdConsole : SingletonMonoBehaviour<SdtdConsole>
{
    /// <summary>
    /// commands holds each command once, ordered by its first name. registeredCommands holds one
    /// entry per name, so a command with aliases appears several times.
    /// </summary>
    private List<IConsoleCommand> commands = new List<IConsoleCommand>();
    private List<SdtdConsole.CommandEntry> registeredCommands = new List<SdtdConsole.CommandEntry>();
    private List<IConsoleServer> servers = new List<IConsoleServer>();
    /// <summary>
    /// ExecuteAsync adds to this queue and Update drains it. Both lock on the list itself.
    /// </summary>
    private List<SdtdConsole.QueuedCommand> storedCommands = new List<SdtdConsole.QueuedCommand>();
    /// <summary>
    /// A single buffer for all command output. ExecuteCommand clears it before each run and returns
    /// this same instance.
    /// </summary>
    private List<string> output = new List<string>();
    private ReadOnlyCollection<IConsoleCommand> readOnlyCommands;
    /// <summary>
    /// -1 means the preference has not been read yet. LogCommandExec reads it once and caches the
    /// value.
    /// </summary>
    private int logCommandExec = -1;
    /// <summary>
    /// TokenizeCommand reuses this list on every call, so the tokens it returns are overwritten by
    /// the next tokenization.
    /// </summary>
    private List<string> parsed = new List<string>(16);

    private int LogCommandExec
    {
      get
      {
        if (this.logCommandExec < 0)
          this.logCommandExec = GamePrefs.GetInt(EnumGamePrefs.HideCommandExecutionLog);
        return this.logCommandExec;
      }
    }

    protected override void singletonAwake()
    {
        Logger.Main.LogCallbacks += new Logger.LogCallbackDelegate(this.LogCallback);
        // The read-only wrapper is a view over commands, so commands added later by
        // RegisterCommands show through it.
        this.readOnlyCommands = new ReadOnlyCollection<IConsoleCommand>(this.commands);
    }

    private void LogCallback(string _text, string _trace, UnityEngine.LogType _type)
    {
        // Logs are forwarded only on a dedicated server. A server whose SendLog throws is logged,
        // and the remaining servers still receive the line.
        if (!GameManager.IsDedicatedServer)
            return;
        for (int index = 0; index < this.servers.Count; ++index)
        {
            IConsoleServer server = this.servers[index];
            try
            {
                server.SendLog(_text, _trace, _type);
            }
            catch (Exception ex)
            {
                Log.Error("Trying to send a console log to the server failed ~~~");
                Log.Exception(ex);
            }
        }
    }

    protected void Update()
    {
        // Only the oldest queued command runs per call, so queued commands run in arrival order,
        // one per Update.
        if (this.storedCommands.Count <= 0)
            return;
        List<SdtdConsole.QueuedCommand> storedCommands = this.storedCommands;
        Monitor.Enter(storedCommands);
        try
        {
            try
            {
                // A queued command has no client info and is not local, so ExecuteCommand logs it
                // under the network connection's description.
                CommandSenderInfo commandSenderInfo = new CommandSenderInfo()
                {
                    IsLocalGame = false,
                    RemoteClientInfo = null,
                    NetworkConnection = this.storedCommands[0].Sender
                };
                List<string> _output = this.ExecuteCommand(this.storedCommands[0].Command, commandSenderInfo);
                if (_output != null)
                    this.storedCommands[0].Sender.SendLines(_output);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            // The entry is removed even when execution threw, so a failing command cannot stall
            // the queue.
            this.storedCommands.RemoveAt(0);
        }
        finally
        {
            Monitor.Exit(storedCommands);
        }
    }

    public void Output(string _line)
    {
        if (this.output == null)
            return;
        this.output.Add(_line);
    }

    private void RegisterCommand(SortedList<string, IConsoleCommand> _dictionary, string _source, IConsoleCommand _command)
    {
        string[] commands = _command.GetCommands();
        // Only the first name is the duplicate key. Two commands that share an alias but have
        // different first names both register.
        string key = commands[0];
        if (_dictionary.ContainsKey(key))
        {
            Log.Warning(string.Format("Considering command from {0}: Command '{1}' is already registered!", _source, key));
        }
        else
        {
            _dictionary.Add(key, _command);
            // A permission entry is added only when none is defined for any of the command's names
            // and the command's default level is not 0.
            if (GameManager.Instance.adminTools.IsPermissionDefinedForCommand(commands) || _command.DefaultPermissionLevel == 0)
                return;
            Log.Out("Added unregistered console cmd {0}. Defaulting to permission level {1}.", key, _command.DefaultPermissionLevel);
            GameManager.Instance.adminTools.AddCommandPermission(key, _command.DefaultPermissionLevel, false);
        }
    }

    /// <summary>
    /// Registers every console command class of the game's assembly and of the loaded mods'
    /// assemblies. Each of a command's names
    /// finds it.
    /// </summary>
    public void RegisterCommands()
    {
        // The SortedList orders commands by first name. Game commands are added before mod
        // commands, so a mod command whose first name matches a game command is skipped with a
        // warning.
        SortedList<string, IConsoleCommand> dictionary = new SortedList<string, IConsoleCommand>();
        this.RegisterCommandsFrom(Assembly.GetExecutingAssembly(), "game", dictionary);
        foreach (Assembly assembly in ModManager.GetLoadedAssemblies())
            this.RegisterCommandsFrom(assembly, "mod " + assembly.GetName().Name, dictionary);
        foreach (IConsoleCommand command in dictionary.Values)
        {
            this.commands.Add(command);
            foreach (string name in command.GetCommands())
                this.registeredCommands.Add(new SdtdConsole.CommandEntry(name, command));
        }
    }

    private void RegisterCommandsFrom(Assembly _assembly, string _source, SortedList<string, IConsoleCommand> _dictionary)
    {
        foreach (Type type in _assembly.GetTypes())
        {
            // Only concrete classes implementing IConsoleCommand are created, each through its
            // parameterless constructor. A type whose creation throws is logged and skipped, and
            // the scan continues.
            if (!typeof(IConsoleCommand).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
                continue;
            try
            {
                this.RegisterCommand(_dictionary, _source, (IConsoleCommand)Activator.CreateInstance(type));
            }
            catch (Exception ex)
            {
                Log.Error("Console command " + type.Name + " from " + _source + " could not be created:");
                Log.Exception(ex);
            }
        }
    }

    public void RegisterServer(IConsoleServer _server)
    {
        if (_server == null)
            return;
        this.servers.Add(_server);
    }

    public void Cleanup()
    {
        for (int index = 0; index < this.servers.Count; ++index)
        {
            IConsoleServer server = this.servers[index];
            try
            {
                server.Disconnect();
            }
            catch (Exception ex)
            {
                Log.Error("Trying to send a console log to the server failed ~~~");
                Log.Exception(ex);
            }
        }
    }

    public IConsoleCommand GetCommand(string _command, bool _alreadyTokenized = false)
    {
        // When the line is not pre-tokenized, only the text before the first space is used. For
        // example, "whitelist list" finds the whitelist command.
        if (!_alreadyTokenized)
            _command = _command.Split(new char[1] { ' ' })[0];
        for (int index = 0; index < this.registeredCommands.Count; ++index)
        {
            SdtdConsole.CommandEntry commandEntry = this.registeredCommands[index];
            // Names compare case-insensitively, and the first match in registration order wins.
            if (string.Equals(commandEntry.Name, _command, StringComparison.OrdinalIgnoreCase))
                return this.registeredCommands[index].Command;
        }
        return null;
    }

    public IList<IConsoleCommand> GetCommands()
    {
        return this.readOnlyCommands;
    }

    public void ExecuteAsync(string _command, IConsoleConnection _sender)
    {
        SdtdConsole.QueuedCommand logEntry = new SdtdConsole.QueuedCommand(_command, _sender);
        List<SdtdConsole.QueuedCommand> storedCommands = this.storedCommands;
        // The lock keeps this add from overlapping with Update running and removing the head
        // entry.
        Monitor.Enter(storedCommands);
        try
        {
            this.storedCommands.Add(logEntry);
        }
        finally
        {
            Monitor.Exit(storedCommands);
        }
    }



    public List<string> ExecuteSync(string _command, ClientInfo _cInfo)
    {
        // A null client means the command came from the local game, which changes both the log
        // line and the sender info the command sees.
        CommandSenderInfo commandSenderInfo = new CommandSenderInfo()
        {
            IsLocalGame = _cInfo == null,
            RemoteClientInfo = _cInfo,
            NetworkConnection = null
        };
        return this.ExecuteCommand(_command, commandSenderInfo);
    }

    private List<string> ExecuteCommand(string _command, CommandSenderInfo _senderinfo)
    {
        // Returns null rather than an empty list here; Update skips a null result.
        if (string.IsNullOrEmpty(_command))
            return null;
        this.output.Clear();
        // A null token list means an unterminated quote. The error message is already in output,
        // so output is returned holding only that message.
        List<string> _params = this.TokenizeCommand(_command);
        if (_params != null && _params.Count > 0)
        {
            // An empty first token comes from a leading pair of quotes, as in "" help. In that
            // case no command runs and null is returned.
            if (_params[0] == string.Empty)
                return null;
            IConsoleCommand command = this.GetCommand(_params[0], true);
            if (command != null)
            {
                if (_senderinfo.IsLocalGame)
                {
                    // Higher preference values hide more. Local runs are logged below 3, remote
                    // client runs below 2, and network runs below 1. For example, a value of 2
                    // logs only local runs.
                    if (this.LogCommandExec < 3)
                        Log.Out("Executed (local): " + _command);
                }
                else if (_senderinfo.RemoteClientInfo != null)
                {
                    if (this.LogCommandExec < 2)
                        Log.Out("Executed: " + _command + " by EntityID: " + _senderinfo.RemoteClientInfo.playerId);
                }
                else if (this.LogCommandExec < 1)
                    Log.Out("Executed: " + _command + " by network (" + _senderinfo.NetworkConnection.GetDescription() + ")");
                try
                {
                    // The command receives the tokens after its name. An exception becomes one
                    // error line in output instead of propagating.
                    command.Execute(_params.GetRange(1, _params.Count - 1), _senderinfo);
                }
                catch (Exception ex)
                {
                    this.output.Add("Error in '" + _params[0] + "':" + ex.Message);
                    Log.Exception(ex);
                }
            }
            else
                this.output.Add("Command '" + _params[0] + "' not found!");
        }
        return this.output;
    }

    /// <summary>
    /// Splits on spaces and tabs outside quotes, and runs of separators produce no empty tokens.
    /// Traced example: say "a ""b"" c" x gives say, then a "b" c, then x. The space after the
    /// closing quote adds nothing, and x is taken as the tail.
    /// </summary>
    private List<string> TokenizeCommand(string _command)
    {
        List<string> stringList = this.parsed;
        stringList.Clear();
        bool flag = false;
        int startIndex = 0;
        for (int index = 0; index < _command.Length; ++index)
        {
            if (!flag)
            {
                if (_command[index] == '"')
                {
                    if (index - startIndex > 0)
                        stringList.Add(_command.Substring(startIndex, index - startIndex));
                    startIndex = index + 1;
                    flag = true;
                }
                else if (_command[index] == ' ' || _command[index] == '\t')
                {
                    if (index - startIndex > 0)
                        stringList.Add(_command.Substring(startIndex, index - startIndex));
                    startIndex = index + 1;
                }
            }
            else if (_command[index] == '"')
            {
                // A doubled quote inside a quoted string is skipped here as a pair and turned into
                // one quote when the token is cut.
                if (index + 1 < _command.Length && _command[index + 1] == '"')
                {
                    ++index;
                }
                else
                {
                    // A quoted token is added even when it is empty, unlike unquoted tokens.
                    string str = _command.Substring(startIndex, index - startIndex).Replace("\"\"", "\"");
                    stringList.Add(str);
                    startIndex = index + 1;
                    flag = false;
                }
            }
        }
        if (flag)
        {
            // The reported position is startIndex, which is the index just after the opening
            // quote.
            this.output.Add("Missing '\"' to terminate a quoted string at position " + startIndex);
            return null;
        }
        // The text after the last separator or closing quote is added as the final token.
        if (startIndex < _command.Length)
            stringList.Add(_command.Substring(startIndex, _command.Length - startIndex));
        return stringList;
    }

    private class QueuedCommand
    {
        public string Command;
        public IConsoleConnection Sender;

        public QueuedCommand(string _command, IConsoleConnection _sender)
        {
            this.Command = _command;
            this.Sender = _sender;
        }
    }

    private struct CommandEntry
    {
        public string Name;
        public IConsoleCommand Command;

        public CommandEntry(string _name, IConsoleCommand _command)
        {
            this.Name = _name;
            this.Command = _command;
        }
    }
}
