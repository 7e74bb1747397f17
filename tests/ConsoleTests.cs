/*
 * Drives console commands on a dedicated server with telnet off, using TestWorld.Run, which
 * returns the reply text. The commands covered are game prefs and stats, the fps cap, the
 * temperature unit, the albedo debug view, the zipline keys, the whitelist and its file,
 * profiling, command lookup and help. Every test calls Start first, so each one runs on its own
 * temp data path.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class ConsoleTests : WorldTestClass
{
    /// <summary>
    /// Switches to a temp data path before starting, so the files the commands write (user ini,
    /// serveradmin.xml) land there.
    /// </summary>
    private static void Start()
    {
        TestWorld.UseTempDataPath();
        TestWorld.StartDedicated(TestWorld.Config("TelnetEnabled", "false"));
    }

    [Fact]
    public void SetGamePrefParsesSetsAndEchoes()
    {
        Start();
        // sgp is the short alias of SetGamePref. Unknown pref names, unparsable values and a wrong
        // argument count each get their own reply.
        Assert.Equal("Set ServerMaxPlayerCount to 3", TestWorld.Run("sgp ServerMaxPlayerCount 3"));
        Assert.Equal(3, GamePrefs.GetInt(EnumGamePrefs.ServerMaxPlayerCount));
        Assert.Equal("Could not parse enum NoSuchPref", TestWorld.Run("SetGamePref NoSuchPref 1"));
        Assert.Equal("Could not parse value three", TestWorld.Run("sgp ServerMaxPlayerCount three"));
        Assert.Equal("Wrong number of arguments, expected 2.", TestWorld.Run("sgp ServerMaxPlayerCount"));
    }

    [Fact]
    public void SetGameStatParsesAndSets()
    {
        Start();
        Assert.Equal("Set LootTimer to 2", TestWorld.Run("sgs LootTimer 2"));
        Assert.Equal(2, GameStats.GetInt(EnumGameStats.LootTimer));
    }

    [Fact]
    public void SetTargetFpsHoldsTheFrameRate()
    {
        Start();
        // With no argument, the command reports the current cap, which starts as unlimited.
        Assert.Equal("Current Target FPS is: unlimited", TestWorld.Run("settargetfps"));
        Assert.Equal("New Target FPS is: 20", TestWorld.Run("settargetfps 20"));
        // A negative value is refused, and the cap of 20 set just before stays in force.
        Assert.Equal("FPS values below 0 are not allowed!", TestWorld.Run("settargetfps -5"));
        // At 20 fps a frame lasts 50 ms, so 4 frames take about 200 ms; the bound of 140 ms asks
        // for less than three full frames.
        Stopwatch watch = Stopwatch.StartNew();
        for (int i = 0; i < 4; i++)
        {
            EngineLoop.RunFrame();
        }
        Assert.True(watch.ElapsedMilliseconds >= 140, "4 frames at 20 fps took " + watch.ElapsedMilliseconds + " ms");
    }

    [Fact]
    public void SetTempUnitSetsAndSavesTheOption()
    {
        Start();
        Assert.Equal("Setting temperature units to Celsius.", TestWorld.Run("stu celsius"));
        Assert.True(GamePrefs.GetBool(EnumGamePrefs.OptionsTempCelsius));
        // The option is written to the user ini right away, not only held in memory.
        Assert.Contains("OptionsTempCelsius=True", File.ReadAllText(GamePrefs.UserIniPath));
        Assert.Equal("The parameter is not valid: 'kelvin'", TestWorld.Run("SetTempUnit kelvin"));
    }

    [Fact]
    public void ShowAlbedoTogglesTheDebugView()
    {
        Start();
        // Resets the view to Normal first, so the toggling sa is known to answer "on" and the
        // second call "off".
        Polarizer.SetDebugView(Polarizer.ViewEnums.Normal);
        Assert.Equal("Albedo on", TestWorld.Run("sa"));
        Assert.Equal(Polarizer.ViewEnums.Albedo, Polarizer.GetDebugView());
        Assert.Equal("Albedo off", TestWorld.Run("ShowAlbedo"));
    }

    [Fact]
    public void ZipSetsTheZiplineKeys()
    {
        Start();
        TestWorld.Run("zip zoomkey z");
        Assert.Equal("z", ZiplineManager.zoomKey);
    }

    [Fact]
    public void WhitelistAddsListsRemovesAndKeepsItsFile()
    {
        Start();
        Assert.Equal("Added player with SteamId 76561198000000001 to the whitelist.", TestWorld.Run("whitelist add 76561198000000001"));
        Assert.Equal("Whitelisted players:\n   76561198000000001", TestWorld.Run("whitelist list"));
        // A value that is neither a known name, an entity id nor a steamId is rejected.
        Assert.Equal("Invalid name, entity id or steamId: bob", TestWorld.Run("whitelist add bob"));
        string file = Path.Combine(Application.persistentDataPath, "serveradmin.xml");
        // A fresh AdminTools reads serveradmin.xml from disk, which proves the add and the remove
        // were saved.
        Assert.Single(new AdminTools(file).GetWhitelisted());
        TestWorld.Run("whitelist remove 76561198000000001");
        Assert.Empty(new AdminTools(file).GetWhitelisted());
    }

    [Fact]
    public void ProfileWritesTheEngineLogFor300Frames()
    {
        Start();
        // The command stops by itself after 300 frames; running 305 leaves a margin. The log must
        // then be between 2392 and 2400 bytes.
        Assert.Equal("start profiling... save after 300 frame", TestWorld.Run("profile"));
        for (int i = 0; i < 305; i++)
        {
            EngineLoop.RunFrame();
        }
        Assert.False(UnityEngine.Profiler.enabled);
        string[] logs = Directory.GetFiles(Path.Combine(Utils.GetApplicationPath(), "Logs"), "*_Profile.log");
        Assert.InRange(new FileInfo(Assert.Single(logs)).Length, 299 * 8, 300 * 8);
    }

    [Fact]
    public void LookupIgnoresCaseAndBlankOrUnknownInputAnswersWithoutThrowing()
    {
        Start();
        // Lookup ignores case and maps alias and full name to the same command object.
        Assert.Same(SdtdConsole.Instance.GetCommand("sgp"), SdtdConsole.Instance.GetCommand("SETGAMEPREF"));
        Assert.Equal(string.Empty, TestWorld.Run("   "));
        Assert.Equal("Command 'nosuch' not found!", TestWorld.Run("nosuch"));
        // An unterminated quote is reported as a reply rather than thrown.
        Assert.Equal("Missing '\"' to terminate a quoted string at position 5", TestWorld.Run("sgp \"x"));
    }

    [Fact]
    public void HelpListsTheCommandsAndShowsOnesHelp()
    {
        Start();
        string list = TestWorld.Run("help");
        // The list shows each command's names joined by ", ", followed by " => " and its
        // description.
        Assert.Contains("SetTime, st => ", list);
        Assert.Contains("servermessage => Sends a chat message", list);
        Assert.StartsWith("Usage:", TestWorld.Run("help ST"));
        // A command without extra help text prints its description; "help ST" shows that help
        // lookup ignores case too.
        Assert.Equal("Sends a chat message from the server to every player", TestWorld.Run("help servermessage"));
        Assert.Equal("Command not found: nope", TestWorld.Run("help nope"));
    }
}
