using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using UnityEngine;

/// <summary>
/// The scene's central component: it runs the game's start and its frame work. On a dedicated
/// server the start reads the settings file that the command line names into GamePrefs.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /// <summary>True when the process was started with -dedicated.</summary>
    public static bool IsDedicatedServer = Environment.GetCommandLineArgs().Any(_a => _a.Equals("-dedicated", StringComparison.OrdinalIgnoreCase));

    /// <summary>The parsed command line, handed on by the main-menu object.</summary>
    public GameStartupHelper gameStartup = new GameStartupHelper();

    public bool bStaticDataLoaded;

    /// <summary>What the start is loading now, shown while static data loads.</summary>
    public string CurrentLoadAction = string.Empty;

    /// <summary>The console's command permissions and the whitelist.</summary>
    public AdminTools adminTools;

    /// <summary>Holds the frame rate to its target.</summary>
    public WaitForTargetFPS waitForTargetFPS;

    private TelnetConsole telnetConsole;

    /// <summary>The running world; null until a game starts.</summary>
    public World World;

    public GameStateManager gameStateManager = new GameStateManager();

    /// <summary>Set once the frame loop has seen the game started and the console and mods were told.</summary>
    private bool bGameStartDone;

    protected void Awake()
    {
        Instance = this;
        ThreadManager.MainThreadRef = Thread.CurrentThread;
        this.adminTools = new AdminTools(Path.Combine(Application.persistentDataPath, "serveradmin.xml"));
        this.waitForTargetFPS = this.gameObject.AddComponent<WaitForTargetFPS>();
        this.waitForTargetFPS.TargetFPS = IsDedicatedServer ? 20 : 0;
        // The platform singleton and its subsystems (Steam.Network starts the server's game).
        Steam steam = Steam.Instance;
        if (!IsDedicatedServer)
        {
            // The client's startup options come from its command line; its players' input and
            // platform profile are set up before the menu runs.
            this.gameStartup.Init();
            this.gameStartup.ParseCommandLine(Environment.GetCommandLineArgs());
            PlayerInputManager.Init();
            UserProfileManager<UserProfileManagerSteam>.Init();
        }
        ModManager.LoadMods();
        SdtdConsole.Instance.RegisterCommands();
        ModManager.GameAwake();
    }

    protected void Start()
    {
        Log.Out("Version: " + Constants.cVersion + " Compatibility Version: " + Constants.cCompatibilityVersion);
        if (IsDedicatedServer && this.gameStartup.sConfigFile != null)
        {
            this.LoadServerConfig(this.gameStartup.sConfigFile);
        }
        this.LoadStaticData();
        if (IsDedicatedServer)
        {
            // MainMenuMono.Start starts the server's game; Update then finishes the start.
            Log.Out("Starting dedicated server");
        }
    }

    /// <summary>The telnet console of a dedicated server, or null.</summary>
    public TelnetConsole TelnetConsole
    {
        get { return this.telnetConsole; }
    }

    protected void Update()
    {
        if (!this.bGameStartDone && this.gameStateManager.IsGameStarted())
        {
            this.bGameStartDone = true;
            if (IsDedicatedServer && GamePrefs.GetBool(EnumGamePrefs.TelnetEnabled))
            {
                this.telnetConsole = new TelnetConsole();
            }
            ModManager.GameStartDone();
        }
        if (this.World != null)
        {
            this.World.Tick(Time.deltaTime);
        }
        if (QuestEventManager.HasInstance)
        {
            QuestEventManager.Current.Update(Time.deltaTime);
        }
        XUiUpdateHandler.Update();
        ModManager.GameUpdate();
    }

    /// <summary>At quit the mods are told, the world is saved, and the console servers close.</summary>
    protected void OnApplicationQuit()
    {
        Log.Out("Shutting down");
        ModManager.GameShutdown();
        if (this.World != null)
        {
            this.SaveWorld();
            this.World.Cleanup();
            this.World = null;
        }
        SdtdConsole.Instance.Cleanup();
        if (QuestEventManager.HasInstance)
        {
            QuestEventManager.Current.Cleanup();
        }
    }

    /// <summary>
    /// Shows a tooltip to the local player. The headless game has no screen to hold it: the text
    /// goes to the log and the tooltip closes at once, calling its event.
    /// </summary>
    public static void ShowTooltipWithEvent(EntityPlayerLocal _player, string _text, string _sound, ToolTipEvent _event)
    {
        Log.Out(_text);
        if (_event != null && _event.EventHandler != null)
        {
            _event.EventHandler(_event.Parameter);
        }
    }

    /// <summary>
    /// Shows a tooltip to the local player. The headless game has no screen to hold it: the text
    /// goes to the log.
    /// </summary>
    public static void ShowTooltip(EntityPlayerLocal _player, string _text)
    {
        Log.Out("Tooltip: " + _text);
    }

    /// <summary>
    /// Reads the config files the game needs before a world starts (Data/Config); a client also
    /// reads its UI's XML (Data/XUi), which XUiFromXml keeps for the player UIs to build.
    /// </summary>
    private void LoadStaticData()
    {
        StaticDataLoader.LoadAll(Path.Combine(Application.dataPath, "Config"));
        if (!IsDedicatedServer)
        {
            foreach (string file in new[] { "styles", "templates", "controllers", "windows" })
            {
                this.CurrentLoadAction = file;
                Log.Out("Loading XUi/" + file + ".xml");
                XUiFromXml.Load(new XmlFile(Path.Combine(Application.dataPath, "XUi"), file));
            }
            this.CurrentLoadAction = string.Empty;
        }
        this.bStaticDataLoaded = true;
    }

    /// <summary>Puts the stack into the world at the position, as an item entity that anyone can pick up.</summary>
    public void ItemDropServer(ItemStack vItemStack, Vector3 _dropPos, Vector3 _motion, int _entityThatKilledMe = -1, float _removeDelay = 60f, bool _bDropPositionIsExact = false)
    {
        EntityItem item = new GameObject("item").AddComponent<EntityItem>();
        item.itemStack = vItemStack;
        item.position = _dropPos;
        this.World.SpawnEntityInWorld(item);
    }

    public ChunkManager.ChunkObserver AddChunkObserver(Vector3 _pos, bool _bBuildVisualMeshAround, int _viewDim, int _entityIdToSendChunksTo)
    {
        return this.World.m_ChunkManager.AddChunkObserver(_pos, _bBuildVisualMeshAround, _viewDim, _entityIdToSendChunksTo);
    }

    public void RemoveChunkObserver(ChunkManager.ChunkObserver _observer)
    {
        this.World.m_ChunkManager.RemoveChunkObserver(_observer);
    }

    /// <summary>Saves the data of the players playing on this machine; a dedicated server has none.</summary>
    public void SaveLocalPlayerData()
    {
    }

    public void SaveWorld()
    {
        this.World.SaveWorld();
    }

    /// <summary>
    /// Reads each &lt;property name="..." value="..."/&gt; of the settings file into GamePrefs. An
    /// unknown name or an unreadable value is logged and skipped.
    /// </summary>
    private void LoadServerConfig(string _path)
    {
        if (!File.Exists(_path))
        {
            Log.Error("Settings file not found: " + _path);
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(_path);
        foreach (XmlElement property in doc.DocumentElement.GetElementsByTagName("property"))
        {
            string name = property.GetAttribute("name");
            EnumGamePrefs pref;
            if (!Enum.TryParse(name, out pref) || pref == EnumGamePrefs.Last)
            {
                Log.Warning("Unknown setting '{0}' in {1}", name, _path);
                continue;
            }
            try
            {
                GamePrefs.SetObject(pref, GamePrefs.Parse(pref, property.GetAttribute("value")));
            }
            catch (Exception)
            {
                Log.Warning("Setting '{0}' in {1} has an unreadable value", name, _path);
            }
        }
        Log.Out("Settings file read: " + Path.GetFullPath(_path));
    }
}
