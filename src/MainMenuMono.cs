/*
 * Drives the main-menu scene. On a dedicated server it starts the network servers and quits if
 * that fails; otherwise it sets up the menu UI and loads user settings. Update waits until startup
 * allows the menu and static data has loaded, showing progress in the loading window meanwhile,
 * and then starts a single Steam login. HandleLoginResult opens the account window on failure,
 * joins a lobby or connects to an IP given at startup, or sets loginSuccessful so the next Update
 * opens the title menu. On clients, OnDestroy saves the user settings.
 */
using UnityEngine;

public class MainMenuMono : MonoBehaviour, IGUIWindowMessageBoxCallback
{
  public MainMenuMono()
  {
  }

  protected void Awake()
  {
    m_WindowManager = base.GetComponent<GUIWindowManager>();
    m_WindowManagerNGUI = base.GetComponent<NGUIWindowManager>();
  }

  /// <summary>
  /// Called every time set back to MainMenu
  /// </summary>
  protected void Start()
  {
    // gameStartup comes from the GameManager found in the scene and replaces any value assigned to
    // the public field.
    gameStartup = ((GameManager)Object.FindObjectOfType(typeof(GameManager))).gameStartup;

    if (GameManager.IsDedicatedServer)
    {
      // The server password is taken from game preferences.
      var _code = Steam.Network.StartServers(GamePrefs.GetString(EnumGamePrefs.ServerPassword));

      if (_code != NetworkConnectionError.NoError)
      {
        Log.Out("Error serverstartup: "+_code);
        Application.Quit();
        return;
      }
      // A dedicated server skips all menu UI and user settings.
      return;
    }

    CheckVersion();
    var _verText = m_WindowManagerNGUI.GetWindow(EnumNGUIWindow.Version);
    _verText.GetComponent<UILabel>().text = Constants.cVersion+" build";
    Cursor.visible = true;
    Cursor.lockState = CursorLockMode.None;
    m_WindowManagerNGUI.Open(EnumNGUIWindow.Loading);

    if (!GameManager.IsDedicatedServer)
    {
      GamePrefs.Instance.LoadUserIni();
    }
  }

  public void OnDestroy()
  {
    if (!GameManager.IsDedicatedServer)
    {
      GamePrefs.Instance.SaveUserIni();
    }
  }

  private void CheckVersion()
  {
    GameStats.Set(EnumGameStats.IsVersionCheckDone, true);
  }

  public bool CheckLogin()
  {
    // checkedIn makes Update call this only once; the login result arrives later through
    // HandleLoginResult.
    checkedIn = true;
    loginSuccessful = false;

    if (GameManager.IsDedicatedServer)
    {
      loginSuccessful = true;
    }
    else
    {
      Steam.User.LoginToSteam(HandleLoginResult);
    }

    // For a client this returns the value just reset to false, unless the callback has already set
    // it. Update therefore sees success on a later frame.
    return loginSuccessful;
  }

  protected void Update()
  {
    if (!gameStartup.bOpenMainMenuAfterAwake)
    {
      return;
    }
    else if (!GameManager.Instance.bStaticDataLoaded)
    {
      // The localized text is fetched once and cached in loadText.
      if (loadText == string.Empty)
      {
        loadText = Localization.Get("xuiLoadingFontIDText", string.Empty);
      }
      var _loadingWdw = m_WindowManagerNGUI.GetWindow(EnumNGUIWindow.Loading);
      // The label shows the localized prefix followed by GameManager's current load action.
      _loadingWdw.GetComponent<UILabel>().text = string.Format("{0} {1}", loadText, GameManager.Instance.CurrentLoadAction);
    }
    else
    {
      if (!GameManager.Instance.gameStateManager.IsGameStarted())
      {
        if (m_WindowManagerNGUI.IsShowing(EnumNGUIWindow.Loading))
        {
          m_WindowManagerNGUI.Close(EnumNGUIWindow.Loading);
        }
      }

      // CheckLogin runs only on the first frame after loading finishes; after that, checkedIn
      // short-circuits the condition.
      if (checkedIn || CheckLogin())
      {
        if (loginSuccessful)
        {
          m_WindowManager.Open(EnumNGUIWindow.TitleMenu.ToString(), true, false, true);
          // Reset so the title menu opens once per success.
          loginSuccessful = false;
        }
      }
    }
  }

  public void GUIWindowMessageBox_OnOkPressed()
  {
    // Pressing OK in a message box counts as success, so the next Update opens the title menu.
    loginSuccessful = true;
  }

  private void HandleLoginResult(string _userId, Steam.EInitResult _result, string _message)
  {
    // Stored for the account window to show.
    NGuiWdwAccountSteam.sLoginResult = _message;

    if (_result != Steam.EInitResult.OK)
    {
      m_WindowManager.Open(EnumNGUIWindow.AccountSteam.ToString(), true, false, true);
    }
    else if (gameStartup.bJoinLobby)
    {
      var _profile = new ProfileSDF();

      // Joining needs a selected profile. Without one, the player options window opens and the
      // join resumes through ProfileCreatedAction once a profile exists.
      if (_profile.GetSelectedProfile().Length == 0)
      {
        m_WindowManager.Open(EnumNGUIWindow.OptionsPlayer.ToString(), true, false, true);
        NGuiWdwOptionsPlayer.ProfileCreatedAction = ResumeJoinLobby;
      }
      else
      {
        Steam.Masterserver.Lobby.EnterLobby(null, gameStartup.iLobbyToJoin);
      }
    }
    else if (gameStartup.bConnectToIP)
    {
      var _profile = new ProfileSDF();

      if (_profile.GetSelectedProfile().Length == 0)
      {
        m_WindowManager.Open(EnumNGUIWindow.OptionsPlayer.ToString(), true, false, true);
        NGuiWdwOptionsPlayer.ProfileCreatedAction = ResumeConnectToIP;
      }
      else
      {
        var _gameServerInfo = new GameServerInfo();
        _gameServerInfo.SetValue(GameInfoString.IP, gameStartup.sIPToConnect);
        _gameServerInfo.SetValue(GameInfoInt.Port, gameStartup.iPortToConnect);
        // The password is saved only when one was given at startup.
        if (gameStartup.sPasswordToConnect != null)
        {
          _gameServerInfo.SavePassword(gameStartup.sPasswordToConnect);
        }
        SingletonMonoBehaviour<ConnectionManager>.Instance.Connect(_gameServerInfo);
      }
    }
    else
    {
      // Plain login: Update opens the title menu on its next pass.
      loginSuccessful = true;
    }
  }

  /// <summary>
  /// The same lobby join as the direct path, run after a profile has been created.
  /// </summary>
  private void ResumeJoinLobby()
  {
    Steam.Masterserver.Lobby.EnterLobby(null, gameStartup.iLobbyToJoin);
  }

  private void ResumeConnectToIP()
  {
    var _gameServerInfo = new GameServerInfo();
    _gameServerInfo.SetValue(GameInfoString.IP, gameStartup.sIPToConnect);
    _gameServerInfo.SetValue(GameInfoInt.Port, gameStartup.iPortToConnect);
    if (gameStartup.sPasswordToConnect != null)
    {
      _gameServerInfo.SavePassword(gameStartup.sPasswordToConnect);
    }
    SingletonMonoBehaviour<ConnectionManager>.Instance.Connect(_gameServerInfo);
  }

  public GUISkin gameGUISkin;

  public GameStartupHelper gameStartup;

  private GUIWindowManager m_WindowManager;

  private NGUIWindowManager m_WindowManagerNGUI;

  private GUIWindow m_WinTitle;

  private GUIWindow m_WinSingle;

  private GUIWindow m_WinMulti;

  private GUIWindow m_WinOptions;

  private bool loginSuccessful;

  private bool checkedIn;

  private string loadText = string.Empty;
}
