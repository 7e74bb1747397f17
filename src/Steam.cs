/*
 * Wraps the Steamworks API as a Unity singleton. It starts the client API, pumps Steam callbacks
 * each frame, and rebroadcasts Unity lifecycle and legacy-networking messages as C# events that
 * other code subscribes to. On creation it builds four static service objects (authentication,
 * master server, network, user). Except on a dedicated server, it then runs InitClientAPI, whose
 * outcome is kept in ApiStatus. Most Steam calls here are gated on that status: OK, API_OK and
 * OFFLINE count as a usable library, while the error states and UNINITIALIZED skip them. It also
 * holds helpers for IPv4 conversion, Steam ID checks and server tag strings.
 */
using System;
using System.Net;
using System.Text;
using Steamworks;
using UnityEngine;

public class Steam : SingletonMonoBehaviour<Steam>
{
	/// <summary>
	/// Static guard that makes InitCallbacks register service callbacks at most once per process,
	/// whatever _dedicated value later calls pass.
	/// </summary>
	private static bool _bAddedCallbacks;

	public delegate void UpdateDelegate();
	public event UpdateDelegate UpdateEv;

	public delegate void LateUpdateDelegate();
	public event LateUpdateDelegate LateUpdateEv;

	public delegate void ApplicationQuitDelegate();
	public event ApplicationQuitDelegate ApplicationQuitEv;

	public delegate void DestroyDelegate();
	public event DestroyDelegate DestroyEv;

	public delegate void DisconnectedFromServerDelegate(NetworkDisconnection _info);
	public event DisconnectedFromServerDelegate DisconnectedFromServerEv;

	public delegate void ConnectedToServerDelegate();
	public event ConnectedToServerDelegate ConnectedToServerEv;

	public delegate void FailedToConnectDelegate(NetworkConnectionError _error);
	public event FailedToConnectDelegate FailedToConnectEv;

	public delegate void ServerInitializedDelegate();
	public event ServerInitializedDelegate ServerInitializedEv;

	public delegate void PlayerConnectedDelegate(NetworkPlayer _networkPlayer);
	public event PlayerConnectedDelegate PlayerConnectedEv;

	public delegate void PlayerDisconnectedDelegate(NetworkPlayer _networkPlayer);
	public event PlayerDisconnectedDelegate PlayerDisconnectedEv;

	/// <summary>
	/// The four service accessors are static and read static fields filled by singletonCreated, so
	/// they return null until the singleton has been created.
	/// </summary>
	public static AuthenticationSC Authentication
	{
		get { return _authentication; }
	}

	public static MasterserverSC Masterserver
	{
		get { return _masterserver; }
	}

	public static NetworkCommon Network
	{
		get { return _network; }
	}

	public static UserClient User
	{
		get { return _user; }
	}

	/// <summary>
	/// Backed by an instance field, so every read or write goes through Instance; UserClient writes
	/// OFFLINE or OK here after login.
	/// </summary>
	public static EInitResult ApiStatus
	{
		get { return Instance._apiStatus; }
		set { Instance._apiStatus = value; }
	}

	/// <summary>
	/// API_OK means the library started; OK is set only once the user is also logged on online.
	/// PERM_ERROR blocks any retry in LoginToSteam, while TEMP_ERROR lets it retry InitClientAPI
	/// once.
	/// </summary>
	public enum EInitResult
	{
		OK,
		API_OK,
		OFFLINE,
		PERM_ERROR,
		TEMP_ERROR,
		UNINITIALIZED
	}

	protected override void singletonCreated()
	{
		// Unity's legacy RPC delivery needs a NetworkView on this GameObject; RPC_RawData depends
		// on it being added here.
		gameObject.AddComponent<NetworkView>();

		_masterserver = new MasterserverSC();
		_network = new NetworkCommon();
		_authentication = new AuthenticationSC();
		_user = new UserClient();

		if (!GameManager.IsDedicatedServer)
			InitClientAPI();
	}

	public static void InitClientAPI()
	{
		// Checks run in order and each failure returns early with the status set, so later steps
		// never touch a broken library. Bad struct packing or a missing native DLL is marked
		// PERM_ERROR because retrying cannot help.
		if (!Packsize.Test())
		{
			Log.Out("[STEAMINIT] [Steamworks.NET] Packsize test failed");
			Instance._apiStatus = EInitResult.PERM_ERROR;
			return;
		}

		if (!DllCheck.Test())
		{
			Log.Out("[STEAMINIT] [Steamworks.NET] DLL test failed, probably missing steam_api DLL");
			Instance._apiStatus = EInitResult.PERM_ERROR;
			return;
		}

		try
		{
			// A false return from Init becomes TEMP_ERROR, which LoginToSteam may retry; a
			// DllNotFoundException thrown here is marked permanent instead.
			if (!SteamAPI.Init())
			{
				Log.Out("[STEAMINIT] [Steamworks.NET] Initialization failed");
				Instance._apiStatus = EInitResult.TEMP_ERROR;
				return;
			}
		}
		catch (DllNotFoundException e)
		{
			Log.Out("[STEAMINIT] [Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib: " + e);
			Instance._apiStatus = EInitResult.PERM_ERROR;
			return;
		}

		Log.Out("[STEAMINIT] [Steamworks.NET] API init successful");
		// The warning hook, overlay position and callbacks are set up only after a successful
		// Init, since they call into the initialized library.
		SteamClient.SetWarningMessageHook(Instance.ExceptionThrown);
        SteamUtils.SetOverlayNotificationPosition(ENotificationPosition.k_EPositionTopRight);
		InitCallbacks(false);

		// Status is set before the initialized handlers fire, so those handlers, and any
		// AddInitializedHandler call they make, already see API_OK.
		Instance._apiStatus = EInitResult.API_OK;

		if (Instance.initializedDelegate != null)
			Instance.initializedDelegate();
	}

	/// <summary>
	/// Fans out to each service's InitCallbacks in a fixed order; because of the static flag, a
	/// second call does nothing, even with a different _dedicated.
	/// </summary>
	public static void InitCallbacks(bool _dedicated)
	{
		if (!_bAddedCallbacks)
		{
			_bAddedCallbacks = true;

			Authentication.InitCallbacks(_dedicated);
			Masterserver.InitCallbacks(_dedicated);
			Network.InitCallbacks(_dedicated);
			User.InitCallbacks(_dedicated);
		}
	}

	protected void ExceptionThrown(int severity, StringBuilder message)
	{
		// A nonzero severity is tagged as a warning, but the message goes to the error log in both
		// cases.
		Log.Error("[STEAMAPI] " + (severity != 0 ? "[WARNING] " : "") + message);
	}

	protected void Update()
	{
		if (UpdateEv != null)
			UpdateEv();

        // UpdateEv subscribers run first each frame. Callbacks are pumped only in OK or API_OK, so
        // nothing is pumped while the status is OFFLINE.
        if (_apiStatus == EInitResult.OK || _apiStatus == EInitResult.API_OK)
			SteamAPI.RunCallbacks();
	}

	protected void LateUpdate()
	{
		if (LateUpdateEv != null)
			LateUpdateEv();
	}

	protected void OnApplicationQuit()
	{
		if (ApplicationQuitEv != null)
			ApplicationQuitEv();
	}

	protected override void singletonDestroy()
	{
		// Skips duplicate singletons so that only the real instance fires DestroyEv and shuts the
		// shared API down. Shutdown also covers OFFLINE, because the library was initialized in
		// that state.
		if (this == Instance)
		{
			if (DestroyEv != null)
				DestroyEv();

            if (_apiStatus == EInitResult.OK || _apiStatus == EInitResult.API_OK || _apiStatus == EInitResult.OFFLINE)
                SteamAPI.Shutdown();
		}
	}

	/// <summary>
	/// The On... handlers below are Unity legacy networking messages; each one only raises the
	/// matching event when it has subscribers.
	/// </summary>
	protected void OnDisconnectedFromServer(NetworkDisconnection _info)
	{
		if (DisconnectedFromServerEv != null)
			DisconnectedFromServerEv(_info);
	}

	protected void OnConnectedToServer()
	{
		if (ConnectedToServerEv != null)
			ConnectedToServerEv();
	}

	protected void OnFailedToConnect(NetworkConnectionError _error)
	{
		if (FailedToConnectEv != null)
			FailedToConnectEv(_error);
	}

	protected void OnServerInitialized()
	{
		if (ServerInitializedEv != null)
			ServerInitializedEv();
	}

	protected void OnPlayerConnected(NetworkPlayer _networkPlayer)
	{
		if (PlayerConnectedEv != null)
			PlayerConnectedEv(_networkPlayer);
	}

	protected void OnPlayerDisconnected(NetworkPlayer _networkPlayer)
	{
		if (PlayerDisconnectedEv != null)
			PlayerDisconnectedEv(_networkPlayer);
	}

	/// <summary>
	/// Raw data RPCs arriving on the NetworkView added at creation are passed unchanged to
	/// NetworkCommonUnity.RPC_Data.
	/// </summary>
	[RPC]
	protected void RPC_RawData(int _channel, byte[] _data, NetworkMessageInfo _sender)
	{
		NetworkCommonUnity.RPC_Data(_channel, _data, _sender);
	}

	/// <summary>
	/// The handler stays registered for later successful InitClientAPI runs. If the API is already
	/// usable, it also runs right away, so late subscribers are not left waiting.
	/// </summary>
	public void AddInitializedHandler(Action _handler)
	{
		initializedDelegate += _handler;

        if (_apiStatus == EInitResult.OK || _apiStatus == EInitResult.API_OK || _apiStatus == EInitResult.OFFLINE)
			_handler();
    }

	private static AuthenticationSC _authentication;
	private static MasterserverSC _masterserver;
	private static NetworkCommon _network;
	private static UserClient _user;

    private EInitResult _apiStatus = EInitResult.UNINITIALIZED;
    private event Action initializedDelegate;

    public static uint ToInt(string addr)
	{
		return (uint)IPAddress.HostToNetworkOrder(BitConverter.ToInt32(IPAddress.Parse(addr).GetAddressBytes(), 0));
	}

    public static string ToAddr(uint address)
    {
        string[] arrbytes = new IPAddress(address).ToString().Split(new[] { '.' });
        return arrbytes[3] + "." + arrbytes[2] + "." + arrbytes[1] + "." + arrbytes[0];
    }

    /// <summary>
    /// Accepts exactly 17 characters that parse as an unsigned 64-bit number; a null argument
    /// throws on Length.
    /// </summary>
    public static bool IsValidSteamID(string _param)
    {
        UInt64 PlayerSteamID;
        return (_param.Length == 17) && UInt64.TryParse(_param, out PlayerSteamID);
    }

    /// <summary>
    /// Returns "english" on a dedicated server, when the API is not usable, or when Steam reports
    /// an empty language; otherwise it returns Steam's language name lowercased.
    /// </summary>
    public static string GetAppLanguage()
    {
        string r = "english";
        if (!GameManager.IsDedicatedServer)
        {
            if (ApiStatus == EInitResult.OK || ApiStatus == EInitResult.API_OK || ApiStatus == EInitResult.OFFLINE)
            {
                r = SteamApps.GetCurrentGameLanguage().ToLower();
                if (string.IsNullOrEmpty(r))
                    r = "english";
            }
            else
                Log.Warning("[STEAMINIT] SteamApps.GetCurrentGameLanguage(): Steamworks.NET init error, returning default language.");
        }
        return r;
    }

	/// <summary>
	/// Groups the client and server authentication objects so that one InitCallbacks call reaches
	/// both.
	/// </summary>
	public class AuthenticationSC
	{
		public AuthenticationClient Client
		{
			get { return client; }
		}

		public AuthenticationServer Server
		{
			get { return server; }
		}

		public void InitCallbacks(bool _dedicated)
		{
			Client.InitCallbacks(_dedicated);
			Server.InitCallbacks(_dedicated);
		}

		private AuthenticationClient client = new AuthenticationClient();
		private AuthenticationServer server = new AuthenticationServer();
	}

	/// <summary>
	/// Groups the server list, announcer and lobby objects; BuildGameTags and ParseGameTags share a
	/// semicolon format and must be changed together.
	/// </summary>
	public class MasterserverSC
	{
		public ServerListManager Client
		{
			get { return client; }
		}

		public MasterServerAnnouncer Server
		{
			get { return server; }
		}
		public LobbyHost Lobby
		{
			get { return lobby; }
		}

		public void InitCallbacks(bool _dedicated)
		{
			Client.InitCallbacks(_dedicated);
			Server.InitCallbacks(_dedicated);
			lobby.InitCallbacks(_dedicated);
		}

		public string BuildGameTags(GameServerInfo _game)
		{
			StringBuilder builder = new StringBuilder();

			// Five flags are written as "1" or "0", then three integers, each followed by ';',
			// giving for example "1;0;1;1;0;2;3;1;". The trailing separator is part of the format.
			builder
				.Append(_game.GetValue(GameInfoBool.EACEnabled) ? "1" : "0").Append(';')
				.Append(_game.GetValue(GameInfoBool.IsDedicated) ? "1" : "0").Append(';')
				.Append(_game.GetValue(GameInfoBool.StockSettings) ? "1" : "0").Append(';')
				.Append(_game.GetValue(GameInfoBool.StockFiles) ? "1" : "0").Append(';')
				.Append(_game.GetValue(GameInfoBool.RequiresMod) ? "1" : "0").Append(';')
				.Append(_game.GetValue(GameInfoInt.ZombiesRun)).Append(';')
				.Append(_game.GetValue(GameInfoInt.GameDifficulty)).Append(';')
				.Append(_game.GetValue(GameInfoInt.EnemyDifficulty)).Append(';');

			return builder.ToString();
		}

		public void ParseGameTags(string _tags, GameServerInfo _gameInfo)
		{
			// Reads in the same order as the builder includes them.
			string[] tags = _tags.Split(new[] { ';' });

			// The trailing ';' makes Split yield nine parts, the last one empty; any other count
			// is ignored and leaves _gameInfo unchanged. A non-numeric integer field makes
			// int.Parse throw after the flags have already been set.
			if (tags.Length == 9)
			{
				int i = 0;
				_gameInfo.SetValue(GameInfoBool.EACEnabled, tags[i++].Equals("1"));
				_gameInfo.SetValue(GameInfoBool.IsDedicated, tags[i++].Equals("1"));
				_gameInfo.SetValue(GameInfoBool.StockSettings, tags[i++].Equals("1"));
				_gameInfo.SetValue(GameInfoBool.StockFiles, tags[i++].Equals("1"));
				_gameInfo.SetValue(GameInfoBool.RequiresMod, tags[i++].Equals("1"));
				_gameInfo.SetValue(GameInfoInt.ZombiesRun, int.Parse(tags[i++]));
				_gameInfo.SetValue(GameInfoInt.GameDifficulty, int.Parse(tags[i++]));
				_gameInfo.SetValue(GameInfoInt.EnemyDifficulty, int.Parse(tags[i++]));
			}
		}

		private ServerListManager client = new ServerListManager();
		private MasterServerAnnouncer server = new MasterServerAnnouncer();
		private LobbyHost lobby = new LobbyHost();
	}
}
