/*
 * Connects the game client to the anti-cheat client runtime. It initializes the runtime on
 * non-dedicated builds and tracks whether loading succeeded and whether a state change forced a
 * kick. It also relays network messages both ways: inbound data enters through PushMessage, and
 * once OnConnectingToServer marks the client connected, Update polls the runtime each frame and
 * forwards queued outgoing messages to the server. OnDisconnectedFromServer clears the connected
 * flag and stops polling.
 */
using System;
using EasyAntiCheat.Client.Hydra;
using UnityEngine;

public class EACClient : SingletonMonoBehaviour<EACClient>
{
    
    /// <summary>
    /// Set only when the load-completed callback reports success and never cleared here, so it
    /// stays true after later kicks.
    /// </summary>
    private bool eacInitialized;


    /// <summary>
    /// Set by any state change other than Unknown; nothing clears it, so one kick keeps
    /// IsAntiCheatEnabled false for the rest of this object's life.
    /// </summary>
    private bool eacKicked;
    private bool isConnected;
    private bool isLocal;

    // Network debugging
    private int noMsgCounter;
    private float noMsgLogTime;

    [CodeProfiler.Profile]
    protected override void singletonDestroy()
    {
        // Dedicated servers skip client setup in singletonCreated, so they also skip the release.
        if (!GameManager.IsDedicatedServer)
        {
            EasyAntiCheat.Client.Hydra.Runtime.Release();
        }
    }

    [CodeProfiler.Profile]
    protected override void singletonCreated()
    {
        if (!GameManager.IsDedicatedServer)
        {
            // Initializes only when the runtime is active and the -anticheatclient argument is
            // present. Otherwise only a log line is written.
            if (EasyAntiCheat.Client.Hydra.Runtime.IsActive() && WasStartedByEAC())
            {
                Log.Out("Initializing Easy Anti-Cheat");
                EasyAntiCheat.Client.Hydra.Runtime.Initialize(HandleStateChanged, HandleLoadCompleted, HandleLoadProgress);

                // Any value of eacNetLog raises the server library's log level to Debug; only the
                // value "server" also enables per-message push and pop logging.
                string arg = GameUtils.GetLaunchArgument("eacNetLog");
                if (arg != null)
                {
                    EasyAntiCheat.Server.Log.Level = EasyAntiCheat.Server.LogLevel.Debug;
                    if (arg == "server")
                    {
                        isLocal = true;
                    }
                }
            }
            else
            {
                Log.Out("Easy Anti-Cheat was not launched by the anticheat platform");
            }
        }
    }

    private bool WasStartedByEAC()
    {
        // Lower-casing makes the match case-insensitive, but an argument must equal the flag
        // exactly; without it the method returns false.
        for (int i = 0; i < System.Environment.GetCommandLineArgs().Length; i++)
        {
            if (System.Environment.GetCommandLineArgs()[i].ToLower() == "-anticheatclient")
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Provides information about the initialization progress of
    /// Easy Anti-Cheat for debugging purposes.
    /// The method will not be called if callback https://www.easy-anti-cheat.com/manual/Initialize is
    /// not provided
    /// </summary>
    /// <param name="sender">The generator for this event</param>
    /// <param name="e">Load progress information</param>
    [CodeProfiler.Profile]
    private void HandleLoadProgress(object sender, EasyAntiCheat.Client.LoadProgressEventArgs e)
    {
    }

    /// <summary>
    /// Occurs after the call to https://www.easy-anti-cheat.com/manual/Initialize completes
    /// The method will not be called if callback https://www.easy-anti-cheat.com/manual/Initialize is
    /// not provided
    /// </summary>
    /// <param name="sender">The generator for this event</param>
    /// <param name="e">Initialization Info</param>
    [CodeProfiler.Profile]
    private void HandleLoadCompleted(object sender, EasyAntiCheat.Client.LoadCompletedEventArgs e)
    {
        // On failure eacInitialized stays false, so IsAntiCheatEnabled reports false even though
        // the runtime may be active.
        if (e.Status == EasyAntiCheat.Client.LoadResult.Success)
        {
            this.eacInitialized = true;
            Log.Out(string.Format("Easy Anti-Cheat Initialized. {0}", e.Message));
        }
        else
        {
            Log.Error(string.Format("Easy Anti-Cheat failed to initialize. {0}: {1}", e.Status, e.Message));
        }
    }

    /// <summary>
    /// Callback to report connection and status changes up to the game
    /// </summary>
    /// <param name="_sender">object that triggered the event</param>
    /// <param name="_eventArgs">state change data specific to the event</param>
    [CodeProfiler.Profile]
    private void HandleStateChanged(object _sender, EasyAntiCheat.Client.StateChangedEventArgs _eventArgs)
    {
        Log.Out("Easy Anti-Cheat HandleStateChanged");
        bool doKick = false; // should player be kicked
        string kickTitle = null;
        string kickMessage = "";
        // Unknown changes are ignored; a violation and every other type both set up a kick.
        switch (_eventArgs.Type)
        {
            case EasyAntiCheat.Client.StateChangeType.Unknown:
                break;
            case EasyAntiCheat.Client.StateChangeType.ViolationDetected:
                doKick = true;
                kickTitle = "EAC: " + Localization.Get("xuiDisconnectTitle");
                kickMessage = _eventArgs.Message;
                Log.Error("EAC: Local violation detected: {0}", _eventArgs.Message);
                break;
            default:
                doKick = true;
                kickTitle = "EAC: " + Localization.Get("xuiEacKickTitle_ErrorOccurred");
                // With type T and text M this yields "EAC: 10009: T M", since the code is joined
                // into the format string before formatting.
                kickMessage = string.Format("EAC: 10009" + ": {0} {1}", _eventArgs.Type, _eventArgs.Message);
                Log.Error("EAC: An anticheat error occurred with state change {0} and message {1}", _eventArgs.Type, _eventArgs.Message);
                break;
        }

        if (doKick)
        {
            eacKicked = true;

            // The newline only separates existing text, so an empty message leaves just the
            // localized additional line.
            if (!string.IsNullOrEmpty(kickMessage))
            {
                kickMessage += "\n";
            }
            kickMessage += Localization.Get("xuiEacKickMessage_Additional");

            // The kick is always recorded, but the message box appears only when a GameManager
            // instance and the primary UI's window manager exist.
            if (GameManager.Instance != null)
            {
                var gameWindowManager = LocalPlayerUI.primaryUI.windowManager;
                if (gameWindowManager != null)
                {
                    var guiGroup = (XUiWindowGroup)gameWindowManager.GetWindow(XUiC_MessageBoxWindowGroup.ID);
                    ((guiGroup.Controller as XUiC_MessageBoxWindowGroup)).ShowMessage(kickTitle, kickMessage);
                }
            }
        }
    }

	[CodeProfiler.Profile]
	public bool IsAntiCheatEnabled()
	{
		// All three must hold: runtime active, a successful load, and no kick since.
		return EasyAntiCheat.Client.Hydra.Runtime.IsActive() && eacInitialized && !eacKicked;
	}
    public void OnConnectingToServer()
    {
        // Without an initialized runtime isConnected stays false, so Update never polls or sends
        // messages for this connection.
        if (EasyAntiCheat.Client.Hydra.Runtime.Initialized)
        {
            Log.Out("EAC Client Runtime Is Initializing");
            EasyAntiCheat.Client.Hydra.Runtime.ConnectionReset();
            isConnected = true;
        }
    }
    
    public void ConnectionReset()
    {
        
        // Unlike OnConnectingToServer this leaves isConnected unchanged, so polling continues or
        // stays off as before.
        if (EasyAntiCheat.Client.Hydra.Runtime.Initialized)
        {
            Log.Out("EAC Client Runtime won't Re-Init; but resetting Connection");
            EasyAntiCheat.Client.Hydra.Runtime.ConnectionReset();
        }
    }
    
    public void OnDisconnectedFromServer()
    {
        if (EasyAntiCheat.Client.Hydra.Runtime.Initialized)
        {
            Log.Out("EAC Client Runtime was initialized, Resetting Connection");
            EasyAntiCheat.Client.Hydra.Runtime.ConnectionReset();
        }
        isConnected = false;
    }

    public void PushMessage(byte[] _data)
    {
        // The whole array is handed over using its full length; without an initialized runtime the
        // data is dropped with a warning.
        if (EasyAntiCheat.Client.Hydra.Runtime.Initialized)
        {
            if (isLocal)
            {
                Log.Out("EAC Pushing Client Network Message of length {0}", _data.Length);
            }
            EasyAntiCheat.Client.Hydra.Runtime.PushNetworkMessage(_data, _data.Length);
        }
        else
        {
            Log.Warning("EAC Client Runtime not initialized and attempting to push messages");
        }
    }

    [CodeProfiler.Profile]
    protected void Update()
    {
        if (isConnected)
        {
            EasyAntiCheat.Client.Hydra.Runtime.PollStatus();
            byte[] data;
            int length;
            // The loop drains every queued outgoing message within one frame, sending each as its
            // own package to the server.
            while (PopMessages(out data, out length))
            {
                SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(new NetPackageEAC(length, data), false);
            }
        }
    }

    protected bool PopMessages(out byte[] _buffer, out int _length)
    {
        bool result = EasyAntiCheat.Client.Hydra.Runtime.PopNetworkMessage(out _buffer, out _length);

        // This is for debugging when we do not get any messages
        if (isLocal)
        {
            // A successful pop always logs; empty pops are counted and logged on the 100th in a
            // row or once the 10-second timer passes, which resets both. Each polled frame ends
            // with one empty pop, so at 60 frames per second the count reaches 100 in under two
            // seconds.
            bool log = result;
            if (!result)
            {
                noMsgCounter++;
                if (noMsgCounter >= 100)
                {
                    log = true;
                }
                else if (noMsgLogTime < Time.time)
                {
                    log = true;
                }
            }
            if (log)
            {
                // Length shows -1 when nothing was popped, and the count is the number of empty
                // pops since the previous log line.
                Log.Out("EAC Client pop: Length({0}): Count({1})", result?_length:-1, noMsgCounter);
                noMsgCounter = 0;
                noMsgLogTime = Time.time + 10;
            }
        }

        return result;
    }

}
