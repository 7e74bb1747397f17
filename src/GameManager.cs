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

    protected void Awake()
    {
        Instance = this;
        ThreadManager.MainThreadRef = Thread.CurrentThread;
        this.adminTools = new AdminTools(Path.Combine(Application.persistentDataPath, "serveradmin.xml"));
        this.waitForTargetFPS = this.gameObject.AddComponent<WaitForTargetFPS>();
        this.waitForTargetFPS.TargetFPS = IsDedicatedServer ? 20 : 0;
        SdtdConsole.Instance.RegisterCommands();
    }

    protected void Start()
    {
        Log.Out("Version: " + Constants.cVersion + " Compatibility Version: " + Constants.cCompatibilityVersion);
        if (IsDedicatedServer)
        {
            Log.Out("Starting dedicated server");
            if (this.gameStartup.sConfigFile != null)
            {
                this.LoadServerConfig(this.gameStartup.sConfigFile);
            }
            if (GamePrefs.GetBool(EnumGamePrefs.TelnetEnabled))
            {
                this.telnetConsole = new TelnetConsole();
            }
        }
    }

    /// <summary>The telnet console of a dedicated server, or null.</summary>
    public TelnetConsole TelnetConsole
    {
        get { return this.telnetConsole; }
    }

    protected void OnApplicationQuit()
    {
        Log.Out("Shutting down");
        SdtdConsole.Instance.Cleanup();
    }

    protected void Update()
    {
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
