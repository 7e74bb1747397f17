/*
 * Handles the Steam user side of the client: login, Steam callbacks for the overlay and
 * server-join requests, and opening web pages in the overlay. LoginToSteam runs a fixed chain of
 * checks, stores the player name and ID in GamePrefs, and writes the final status into
 * Steam.ApiStatus. It reports each outcome through the passed callback. Handlers added with
 * AddLoggedInHandler fire only on an online login.
 */
using System;
using Steamworks;
using UnityEngine;
using InControl;

public class UserClient
{
	private Callback<GameServerChangeRequested_t> Friends_GameServerChangeRequestedCB;
	private Callback<GameOverlayActivated_t> GameOverlayActivatedCB;

	public void InitCallbacks(bool _dedicated)
	{
		// Only the first callback field is tested, so a call with _dedicated true leaves both
		// fields null, and a later non-dedicated call still registers them.
		if (Friends_GameServerChangeRequestedCB == null)
		{
			if (!_dedicated)
			{
				Friends_GameServerChangeRequestedCB = Callback<GameServerChangeRequested_t>.Create(Friends_GameServerChangeRequested);
				GameOverlayActivatedCB = Callback<GameOverlayActivated_t>.Create(GameOverlayActivated);
			}
		}
	}

	public void LoginToSteam(LoginUserCallback _delegate)
	{
		// Make sure we don't try again if permanent failure status was set during an earlier login attempt.
		if (Steam.ApiStatus == Steam.EInitResult.PERM_ERROR)
		{
			Log.Out("[STEAMINIT] ApiStatus in permanent failure state.");
			_delegate(string.Empty, Steam.ApiStatus, "[STEAMINIT] ApiStatus in permanent failure state.");
			return;
		}
		// If API init failed temporarily, try initializing once again.
		if (Steam.ApiStatus == Steam.EInitResult.TEMP_ERROR)
		{
			// Only a second TEMP_ERROR ends the attempt here; any other result continues to the
			// checks below.
			Steam.InitClientAPI();
			if (Steam.ApiStatus == Steam.EInitResult.TEMP_ERROR)
			{
				Log.Out("[STEAMINIT] Second time init failed.");
				_delegate(string.Empty, Steam.ApiStatus, "[STEAMINIT] Second time init failed.");
				return;
			}
		}

		// Verify App ID.
		if (!SteamApps.BIsSubscribedApp((AppId_t)251570u))
		{
			Log.Out("[STEAMAPI] 7 Days subscription has been revoked for this user.  This account cannot play 7 Days without the required 251570 SteamApp.");
			_delegate(string.Empty, Steam.EInitResult.PERM_ERROR, "[STEAMAPI] 7 Days subscription has been revoked for this user.");
			return;
		}

		// Get Steam username.
		string steamName = SteamFriends.GetPersonaName();
		if (string.IsNullOrEmpty(steamName))
		{
			Log.Out("[STEAMAPI] Tried to receive username but it was null or empty, skipping auth.");
			_delegate(string.Empty, Steam.EInitResult.TEMP_ERROR, "Tried to receive username but it was null or empty, skipping auth.");
			return;
		}
		// The persona name is stored with BB code filtered out before the online check, so it is
		// set even when login ends OFFLINE.
		GamePrefs.Set(EnumGamePrefs.PlayerName, Utils.FilterBbCode(steamName, false));

		// Get Steam ID.
		const EnumGamePrefs nameID = EnumGamePrefs.PlayerLoginNameID;
		CSteamID steamID = SteamUser.GetSteamID();
		// The 64-bit Steam ID is saved as a decimal string.
		GamePrefs.Set(nameID, steamID.m_SteamID.ToString());

		// Check if Steam Client is running in offline mode, handle it as gracefully as we may.
		if (!SteamUser.BLoggedOn())
		{
			// Offline mode reports an empty name but still sets OFFLINE, which Steam treats as
			// usable for shutdown and language lookup.
			Steam.ApiStatus = Steam.EInitResult.OFFLINE;
			Log.Out("[STEAMAPI] Steam Client is running in offline mode.");
			_delegate(string.Empty, Steam.EInitResult.OFFLINE, "Steam Client is running in offline mode");
			return;
		}
		else
		{
			Log.Out("[STEAMAPI] Steam Client is running in online mode.");
			Steam.ApiStatus = Steam.EInitResult.OK;

			// Logged-in handlers run before the caller's callback, and only on this online path.
			if (loggedInDelegate != null)
				loggedInDelegate();

			_delegate(steamName, Steam.ApiStatus, string.Format("Steam", steamName));
		}
	}

	/// <summary>
	/// The handler stays registered and also runs at once if login has already reached OK; OFFLINE
	/// does not trigger it.
	/// </summary>
	public void AddLoggedInHandler(Action _handler)
	{
		loggedInDelegate += _handler;
		if (Steam.ApiStatus == Steam.EInitResult.OK)
		{
			_handler();
		}
	}

	public string GetFriendName(string playerId)
	{
		return SteamFriends.GetFriendPersonaName(new CSteamID(ulong.Parse(playerId)));
	}

	public void OpenBrowser(string url)
	{
		if (url != null && url.Length > 0)
		{
			if (!url.StartsWith("http://") && !url.StartsWith("https://"))
				url = "http://" + url;

			SteamFriends.ActivateGameOverlayToWebPage(url);
		}
	}

	protected void Friends_GameServerChangeRequested(GameServerChangeRequested_t value)
	{
		Log.Out("[STEAMAPI] Received game server change request.");

		// Join requests that arrive after a game has started are dropped.
		if (GameManager.Instance.gameStateManager.IsGameStarted())
		{
			Log.Out("[STEAMAPI] Ignoring request due to player already being ingame.");
			return;
		}

		// Expects "host:port". Anything that does not split into exactly two parts leaves port 0,
		// so no connection is made. A non-numeric port makes Convert.ToInt32 throw.
		string[] server = value.m_rgchServer.Split(':');
		string ip = string.Empty;
		int port = 0;
		if (server.Length == 2)
		{
			ip = server[0];
			port = Convert.ToInt32(server[1]);
		}

		GameServerInfo gameServerInfo = new GameServerInfo();
		gameServerInfo.SetValue(GameInfoString.IP, ip);
		gameServerInfo.SetValue(GameInfoInt.Port, port);

		if (value.m_rgchPassword != null && value.m_rgchPassword.Length > 0)
			gameServerInfo.SavePassword(value.m_rgchPassword);

		if (port != 0)
            ConnectionManager.Instance.Connect(gameServerInfo);
	}

	protected void GameOverlayActivated(GameOverlayActivated_t val)
    {
        // Input is disabled while the overlay is open (m_bActive nonzero) and enabled again when
        // it closes.
        InputManager.Enabled = val.m_bActive == 0;
	}

	private event Action loggedInDelegate;
}
