using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>Lays out the program's scene for a test, and clears it after.</summary>
public static class TestWorld
{
    public static string RepoRoot
    {
        get
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "serverconfig.xml")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }

    public static string TempFile(string _name, string _text)
    {
        string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, _name);
        File.WriteAllText(path, _text);
        return path;
    }

    /// <summary>A fresh data folder holding the shipped configs and worlds (and a user folder beside it).</summary>
    public static string UseTempDataPath()
    {
        string data = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"), "Data");
        string shipped = Path.Combine(RepoRoot, "Data");
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string target = data + file.Substring(shipped.Length);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        Application.SetDataPath(data);
        return data;
    }

    /// <summary>A settings file with the given name/value pairs.</summary>
    public static string Config(params string[] _nameValues)
    {
        string xml = "<ServerSettings>";
        for (int i = 0; i < _nameValues.Length; i += 2)
        {
            xml += "<property name=\"" + _nameValues[i] + "\" value=\"" + _nameValues[i + 1] + "\" />";
        }
        return TempFile("serverconfig.xml", xml + "</ServerSettings>");
    }

    /// <summary>Runs a console command as the local game does and returns its output.</summary>
    public static string Run(string _command)
    {
        return string.Join("\n", SdtdConsole.Instance.ExecuteSync(_command, null) ?? new System.Collections.Generic.List<string>());
    }

    /// <summary>The dedicated server's scene, as the start lays it out, started with the given settings file.</summary>
    public static void StartDedicated(string _configFile)
    {
        GameManager.IsDedicatedServer = true;
        Scene.LayOutDedicated();
        GameManager.Instance.gameStartup.ParseCommandLine(new[] { "-configfile=" + _configFile });
        EngineLoop.RunFrame();
        GameManager.Instance.waitForTargetFPS.TargetFPS = 0;
    }

    /// <summary>The client's scene, as the start lays it out, after its first frames (the start and the login).</summary>
    public static void StartClient()
    {
        GameManager.IsDedicatedServer = false;
        Scene.LayOutClient();
        EngineLoop.RunFrame();
        EngineLoop.RunFrame();
    }

    /// <summary>
    /// Puts the platform stand-in into the state of a running client with a signed-in user who owns
    /// the game, with a ticket service that accepts tickets (or back to none), by its private state.
    /// </summary>
    public static void SetPlatformSignedIn(bool _signedIn)
    {
        BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
        typeof(Steamworks.SteamAPI).GetField("initialized", flags).SetValue(null, _signedIn);
        typeof(Steamworks.SteamUser).GetField("loggedOn", flags).SetValue(null, _signedIn);
        typeof(Steamworks.SteamUser).GetField("steamId", flags).SetValue(null, new Steamworks.CSteamID(_signedIn ? 76561198000000042UL : 0UL));
        typeof(Steamworks.SteamFriends).GetField("personaName", flags).SetValue(null, _signedIn ? "Tester" : string.Empty);
        typeof(Steamworks.SteamApps).GetField("subscribed", flags).SetValue(null, _signedIn);
        typeof(Steamworks.SteamGameServer).GetField("acceptsTickets", flags).SetValue(null, _signedIn);
        ((System.Collections.Generic.HashSet<ulong>)typeof(Steamworks.SteamGameServer).GetField("sessions", flags).GetValue(null)).Clear();
    }

    public static void Stop()
    {
        EngineLoop.Shutdown();
    }

    /// <summary>
    /// Runs frames (and, when given, a client's frame after each) until the condition holds, at most
    /// 4000 frames; each waits 5 ms first, so that game time moves on however busy the machine is.
    /// </summary>
    public static bool RunUntil(Func<bool> _condition, Action _clientFrame = null)
    {
        for (int i = 0; i < 4000 && !_condition(); i++)
        {
            System.Threading.Thread.Sleep(5);
            EngineLoop.RunFrame();
            _clientFrame?.Invoke();
        }
        return _condition();
    }
}

/// <summary>A test class whose tests start a world: after each test, passed or failed, the world stops and the platform stand-in is signed out.</summary>
public abstract class WorldTestClass : IDisposable
{
    public void Dispose()
    {
        LocalGame.Stop();
    }
}
