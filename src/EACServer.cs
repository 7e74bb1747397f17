/*
 * Runs the server side of the anti-cheat service. When the EACEnabled preference is on,
 * OnStartAsServer creates the library instance and routes its log output into the game log.
 * Clients are registered and freed around their sessions, inbound client data enters through
 * PushMessage, and Update lets the library process clients each frame before draining every
 * connected client's outgoing queue into packages. Status callbacks land in UserStatusHandler,
 * which either kicks through the game's kick delegate or reports authentication through the
 * success delegate. RegisterUser, FreeUser, PushMessage, StopServer and Update each check that the
 * instance exists before use.
 */
using System;
using System.Collections.Generic;
using EasyAntiCheat.Server;
using EasyAntiCheat.Server.Hydra;
using UnityEngine;

public class EACServer : SingletonMonoBehaviour<EACServer>
{
    // External method to call when a client is authenticated with EAC
    private AuthenticationSuccessfulCallbackDelegate GMauthSuccessful;

    // Extrernal call to kick a client off the server
    private KickPlayerDelegate GMkickPlayer;

    /// <summary>
    /// Null while the service is off: before OnStartAsServer with EACEnabled set, or after
    /// StopServer.
    /// </summary>
    private EasyAntiCheatServer<ClientInfo> easyAntiCheat;

    private bool isLocal;

    // Network debugging
    private int noMsgCounter;
    /// <summary>
    /// Shared with noMsgCounter by both PopMessages overloads, so empty pops from every client add
    /// to one count.
    /// </summary>
    private float noMsgLogTime;

    [CodeProfiler.Profile]
    protected override void singletonDestroy()
    {
        // StopServer does nothing once the instance is null, so calling it again after an explicit
        // stop has no effect.
        StopServer();
    }

    /// <summary>
    /// Starts Easy Anti-Cheat when running as a server.
    /// </summary>
    /// <param name="_authSuccessfulDelegate">Method to call when a client is authenticated with the server and EAC</param>
    /// <param name="_kickPlayerDelegate">Method to call to kick a client off the server</param>
    [CodeProfiler.Profile]
    public void OnStartAsServer(AuthenticationSuccessfulCallbackDelegate _authSuccessfulDelegate, KickPlayerDelegate _kickPlayerDelegate)
    {
        // The delegates are stored even when the service stays off; they are only used from
        // UserStatusHandler, which the library calls.
        GMauthSuccessful = _authSuccessfulDelegate;
        GMkickPlayer = _kickPlayerDelegate;

        if (GamePrefs.GetBool(EnumGamePrefs.EACEnabled))
        {
            Log.Out("Server Initializing Easy Anti-Cheat");

            // Info is the default; eacNetLog then raises it to Debug, and the value "server" also
            // enables per-message logging.
            EasyAntiCheat.Server.Log.Level = EasyAntiCheat.Server.LogLevel.Info;

            string arg = GameUtils.GetLaunchArgument("eacNetLog");
            if (arg != null)
            {
                EasyAntiCheat.Server.Log.Level = EasyAntiCheat.Server.LogLevel.Debug;
                if (arg == "server")
                {
                    isLocal = true;
                }
            }

            EasyAntiCheat.Server.Log.SetOut(LogWriter);
            EasyAntiCheat.Server.Log.TimestampFormat = null;

            // From here on the library reports each client status change to UserStatusHandler.
            this.easyAntiCheat = new EasyAntiCheatServer<ClientInfo>(this.UserStatusHandler, "anticheatserver");
        }
    }

    [CodeProfiler.Profile]
    public void StopServer()
    {
        if (this.easyAntiCheat != null)
        {
            Log.Out("Server stopping Easy Anti-Cheat");
            this.easyAntiCheat.Dispose();
            // Clearing the field makes later calls, including the one from singletonDestroy, skip
            // disposal.
            this.easyAntiCheat = null;
        }
    }

    [CodeProfiler.Profile]
    private void LogWriter(EasyAntiCheat.Server.LogLevel logLevel, string _message)
    {
        // Info and Debug both go to normal output; Error and any other level go to the error log.
        switch (logLevel)
        {
            case EasyAntiCheat.Server.LogLevel.Info:
            case EasyAntiCheat.Server.LogLevel.Debug:
                Log.Out(string.Format("Server: EAC: {0}", _message));
                break;
            case EasyAntiCheat.Server.LogLevel.Warn:
                Log.Warning(string.Format("Server: EAC: {0}", _message));
                break;
            case EasyAntiCheat.Server.LogLevel.Error:
            default:
                Log.Error(string.Format("Server: EAC: {0}", _message));
                break;
        }
    }

    /// <summary>
    /// Method to call when client status changes
    /// </summary>
    /// <param name="userStatus">Status change information</param>
    [CodeProfiler.Profile]
    protected void UserStatusHandler(ClientStatusUpdate<ClientInfo> userStatus)
    {
        Log.Out(string.Format("EAC StatusChange({0}): Request Kick({1}): Message({2})", userStatus.Status, userStatus.RequiresKick, userStatus.Message));

        ClientInfo clientInfo = userStatus.ClientObject;
        // A status without a client object is only logged.
        if (clientInfo != null)
        {
            if (userStatus.RequiresKick)
            {
                Log.Out("Server kicking client {0}. EAC reason: {1}", clientInfo.playerName, userStatus.Status.ToString());

                // Without a kick delegate the kick is only logged.
                if (this.GMkickPlayer != null)
                {
                    var isBanned = userStatus.IsBanned(out var ban);
                    if (isBanned)
                    {
                        // A ban without a date value is passed as DateTime.MaxValue; otherwise its
                        // date is passed on.
                        if (!ban.HasValue || ban == null)
                        {
                            // well if this EAC said he got banned... lets just assume he is banned for a very very very long time
                            this.GMkickPlayer(clientInfo, new GameUtils.KickPlayerData(GameUtils.EKickReason.EacBan, (int)userStatus.Status, DateTime.MaxValue, userStatus.Message));
                        }
                        else
                        {
                            this.GMkickPlayer(clientInfo, new GameUtils.KickPlayerData(GameUtils.EKickReason.EacBan, (int)userStatus.Status, ban.Value, userStatus.Message));
                        }
                    }
                    else
                    {
                        // A plain violation carries default(DateTime), and both kinds pass the
                        // status code cast to int.
                        this.GMkickPlayer(clientInfo, new GameUtils.KickPlayerData(GameUtils.EKickReason.EacViolation, (int)userStatus.Status, default(DateTime), userStatus.Message));
                    }
                }
            }
            else if (userStatus.Status == EasyAntiCheat.Server.ClientStatus.Authenticated)
            {
                this.GMauthSuccessful(clientInfo);
            }
        }
        else
        {
            Log.Out("Error: Server: EAC ClientObject is null");
        }
    }


    /// <summary>
    /// Method to call to register a user with EAC
    /// </summary>
    [CodeProfiler.Profile]
    public void RegisterUser(ClientInfo _client)
    {
        // With the service off nothing is registered, so that client never receives status
        // callbacks here.
        if (this.easyAntiCheat != null)
        {
            Log.Out("Registering new client" + _client.ToString());
            this.easyAntiCheat.RegisterClient(_client, _client.playerId, _client.ip, _client.ownerId, _client.playerName, PlayerRegisterFlags.None);
        }
    }

    /// <summary>
    /// Method to call to unregister a user with EAC
    /// </summary>
    [CodeProfiler.Profile]
    public void FreeUser(ClientInfo _client)
    {
        // Any exception from unregistering is caught and logged, so the caller continues its
        // disconnect handling.
        try
        {
            if (this.easyAntiCheat != null)
            {
                Log.Out("Unregistering client" + _client.ToString());
                this.easyAntiCheat.UnregisterClient(_client);
            }
        }
        catch(Exception e)
        {
            Log.Out("Key not found! " + e);
        }
    }

    public void PushMessage(ClientInfo _cInfo, byte[] _data)
    {
        // Without an instance the data is dropped with a warning; otherwise the whole array is
        // pushed for that client.
        if (this.easyAntiCheat != null)
        {
            if (isLocal)
            {
                Log.Out("Server: EAC: Pushing Server Network Message of length {0} to player {1}", _data.Length, _cInfo.playerId);
            }
            this.easyAntiCheat.PushNetworkMessage(_cInfo, _data, _data.Length);
        }
        else
        {
            Log.Warning("Server: Easy Anti-Cheat Server is not initialized and attempting to push a message");
        }
    }

    [CodeProfiler.Profile]
    protected void Update()
    {
        if (this.easyAntiCheat != null)
        {
            // The library processes client updates first, and then each connected client's queue
            // is drained.
            this.easyAntiCheat.HandleClientUpdates();
            byte[] data;
            int length;
            List<ClientInfo> clients = SingletonMonoBehaviour<ConnectionManager>.Instance.GetClients();
            for (int i = 0; i < clients.Count; i++)
            {
                ClientInfo clientInfo = clients[i];
                // Each client's queue is emptied within the frame, with one NetPackageEAC per
                // message sent straight to that client.
                while (this.PopMessages(clientInfo, out data, out length))
                {
                    clientInfo.SendPackage(new NetPackageEAC(length, data));
                }

            }
        }
    }

    /// <summary>
    /// Unlike the per-client overload, this pops from any client and returns whose message it was,
    /// logging "(null)" as the client when nothing was popped.
    /// </summary>
    protected bool PopMessages(out ClientInfo _cInfo, out byte[] _buffer, out int _length)
    {
        bool result = this.easyAntiCheat.PopNetworkMessage(out _cInfo, out _buffer, out _length);

        // This is for debugging when we do not get any messages
        if (isLocal)
        {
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
                Log.Out("Server: EAC: pop: Length({0}): Client({1}): Count({2})", result ? _length : -1, result ? _cInfo.playerId : "(null)", noMsgCounter);
                noMsgCounter = 0;
                noMsgLogTime = Time.time + 10;
            }
        }

        return result;
    }
    
    protected bool PopMessages(ClientInfo _cInfo, out byte[] _buffer, out int _length)
    {
        bool result = this.easyAntiCheat.PopNetworkMessage(_cInfo, out _buffer, out _length);

        // This is for debugging when we do not get any messages
        if (isLocal)
        {
            // A success always logs; an empty pop logs on the 100th in a row or after the
            // 10-second timer, resetting both. Every connected client adds one empty pop per
            // frame, so with 10 clients the count reaches 100 in 10 frames.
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
                // Length is -1 when nothing was popped; the count covers empty pops since the last
                // log across all clients.
                Log.Out("Server: EAC: pop: Length({0}): Client({1}): Count({2})", result ? _length : -1, _cInfo.playerId, noMsgCounter);
                noMsgCounter = 0;
                noMsgLogTime = Time.time + 10;
            }
        }

        return result;
    }
}
