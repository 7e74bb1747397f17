/*
 * Checks how a dedicated server and a client start: reading the settings file, starting or
 * refusing a world through the main menu, stopping a separate host process by signal, saving user
 * options, and finishing queued loads and tasks. The assembly attribute makes every test in this
 * assembly run one after another. They share static state such as GamePrefs, GameManager.Instance,
 * the engine loop and the temporary data path.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests : WorldTestClass
{
    [Fact]
    public void DedicatedServerReadsItsSettingsFileAtStart()
    {
        TestWorld.UseTempDataPath();
        string config = TestWorld.TempFile("serverconfig.xml",
            "<ServerSettings><property name=\"ServerPort\" value=\"27015\" /><property name=\"TelnetPassword\" value=\"s3cret\" />" +
            "<property name=\"NoSuchSetting\" value=\"1\" /><property name=\"ServerMaxPlayerCount\" value=\"many\" /></ServerSettings>");
        // A value of 8 is set beforehand, so the check can show that the unparsable "many" leaves
        // the existing value in place.
        GamePrefs.Set(EnumGamePrefs.ServerMaxPlayerCount, 8);
        TestWorld.StartDedicated(config);
        // The unknown setting is skipped without stopping the rest of the file from loading.
        Assert.Equal(27015, GamePrefs.GetInt(EnumGamePrefs.ServerPort));
        Assert.Equal("s3cret", GamePrefs.GetString(EnumGamePrefs.TelnetPassword));
        Assert.Equal(8, GamePrefs.GetInt(EnumGamePrefs.ServerMaxPlayerCount));
    }

    [Fact]
    public void DedicatedSceneStartsTheWorldThroughTheMainMenuAndQuitsWhenItCannot()
    {
        TestWorld.UseTempDataPath();
        TestWorld.StartDedicated(TestWorld.Config("GameWorld", "NoSuchWorld", "GameName", "Menu"));
        Assert.Null(GameManager.Instance.World);
        // A world that fails to load leaves no world and requests a quit.
        Assert.True(EngineLoop.IsQuitRequested);
        // Stop clears the failed start before the same process starts a second server.
        TestWorld.Stop();

        TestWorld.StartDedicated(TestWorld.Config("GameWorld", "Flatland", "GameName", "Menu"));
        Assert.NotNull(GameManager.Instance.World);
        Assert.True(GameManager.Instance.gameStateManager.IsGameStarted());
        Assert.False(GameManager.Instance.World.IsRemote());
        Assert.False(EngineLoop.IsQuitRequested);
    }

    [Fact]
    public void StartCommandRunsFramesUntilInterruptedThenExitsCleanly()
    {
        string host = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.exe");
        string config = Path.Combine(TestWorld.RepoRoot, "serverconfig.xml");
        // The host runs as a separate mono process with the repository's settings file, and its
        // standard output is captured.
        ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + host + "\" -dedicated -configfile=\"" + config + "\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            WorkingDirectory = TestWorld.RepoRoot
        };
        using (Process process = Process.Start(info))
        using (new System.Threading.Timer(_ => process.Kill(), null, 120000, System.Threading.Timeout.Infinite))
        {
            string line;
            // Output is read line by line until the settings line appears; a null line means the
            // process ended first.
            while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains("Settings file read"))
            {
            }
            Assert.NotNull(line);
            Assert.False(process.HasExited);
            // kill -INT delivers an interrupt signal, the same as Ctrl+C, rather than terminating
            // the process.
            Process.Start("kill", "-INT " + process.Id).WaitForExit();
            // The rest of the output is drained so the child cannot block on a full pipe while it
            // shuts down.
            process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(20000));
            Assert.Equal(0, process.ExitCode);
        }
    }

    [Fact]
    public void ClientOptionsSurviveSaveAndLoadButServerSettingsAreNotWritten()
    {
        TestWorld.UseTempDataPath();
        GamePrefs.Set(EnumGamePrefs.OptionsTempCelsius, true);
        GamePrefs.Set(EnumGamePrefs.ServerPort, 30000);
        GamePrefs.Instance.SaveUserIni();
        GamePrefs.Set(EnumGamePrefs.OptionsTempCelsius, false);
        GamePrefs.Instance.LoadUserIni();
        Assert.True(GamePrefs.GetBool(EnumGamePrefs.OptionsTempCelsius));
        // Only client options are written to the user file, so the server port must not appear in
        // it.
        Assert.DoesNotContain("ServerPort", File.ReadAllText(GamePrefs.UserIniPath));
    }

    [Fact]
    public void LoadsAndScheduledTasksCompleteWithinFramesOfTheRunningClient()
    {
        string blocks = Path.Combine(TestWorld.UseTempDataPath(), "Config", "blocks.xml");
        TestWorld.StartClient();
        byte[] content = null;
        bool done = false;
        LoadManager.LoadFile(LoadManager.DefaultLoadGroup, blocks, _c => content = _c);
        TaskManager.Schedule(() => { }, () => done = true);
        // The load is still pending right after it is queued; it finishes only as frames run.
        Assert.True(LoadManager.Pending);
        Assert.True(TestWorld.RunUntil(() => content != null && done));
        Assert.Equal(File.ReadAllBytes(blocks), content);
        Assert.False(LoadManager.Pending);
        Assert.False(TaskManager.Pending);
    }
}
