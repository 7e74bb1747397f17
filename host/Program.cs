// The start: it plays the engine's part. It lays out the objects that the game's scene holds, adds
// the game's real components to them and runs frames until Application.Quit (Ctrl+C calls it too).
// Arguments: the game's own command line, plus -datapath=FOLDER (default: the Data folder).
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;
using UnityEngine;

public static class Program
{
    public static int Main(string[] _args)
    {
        string dataPath = _args.Where(a => a.StartsWith("-datapath=")).Select(a => a.Substring("-datapath=".Length)).LastOrDefault() ?? FindDataFolder();
        Application.SetDataPath(dataPath);
        Thread signals = new Thread(() =>
        {
            UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });
            Application.Quit();
        });
        signals.IsBackground = true;
        signals.Start();
        if (GameManager.IsDedicatedServer)
        {
            Scene.LayOutDedicated();
        }
        else
        {
            Scene.LayOutClient();
        }
        EngineLoop.Run();
        return 0;
    }

    /// <summary>The Data folder of the working directory, else of the first folder above the program that has one.</summary>
    private static string FindDataFolder()
    {
        if (Directory.Exists("Data"))
        {
            return "Data";
        }
        for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
        {
            if (Directory.Exists(Path.Combine(dir.FullName, "Data")))
            {
                return Path.Combine(dir.FullName, "Data");
            }
        }
        return "Data";
    }
}
