using System;
using System.IO;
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

    /// <summary>A fresh, empty data folder (and user folder beside it).</summary>
    public static string UseTempDataPath()
    {
        string data = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"), "Data");
        Directory.CreateDirectory(data);
        Application.SetDataPath(data);
        return data;
    }

    /// <summary>The dedicated server's scene, as the start lays it out, started with the given settings file.</summary>
    public static void StartDedicated(string _configFile)
    {
        GameManager.IsDedicatedServer = true;
        Scene.LayOutDedicated();
        GameManager.Instance.gameStartup.ParseCommandLine(new[] { "-configfile=" + _configFile });
        EngineLoop.RunFrame();
    }

    public static void Stop()
    {
        EngineLoop.Shutdown();
    }
}
