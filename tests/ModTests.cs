/*
 * Builds mod folders on disk and checks how the game loads them. A dedicated server runs as a
 * child process and must load a compiled test mod, call its lifecycle hooks and run its console
 * command over telnet. Duplicate, broken, multi-mod and nameless folders must be refused with log
 * messages, and a client must add a mod's textures to the item icon atlas. WriteMod is the shared
 * setup: it writes a ModInfo.xml and, when asked, compiles ModSource next to it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.CSharp;
using Xunit;

public class ModTests
{
    /// <summary>
    /// The compiled mod logs one line on awake, one on the first update only and one on shutdown,
    /// and it registers the testmod command; the server test waits for these lines.
    /// </summary>
    private const string ModSource = @"
using System.Collections.Generic;
public class TestModApi : ModApiAbstract
{
    private bool updated;
    public override void GameAwake() { Log.Out(""TestMod: awake""); }
    public override void GameUpdate() { if (!updated) Log.Out(""TestMod: first update""); updated = true; }
    public override void GameShutdown() { Log.Out(""TestMod: shutdown""); }
}
public class ConsoleCmdTestMod : ConsoleCmdAbstract
{
    public override string[] GetCommands() { return new string[] { ""testmod"" }; }
    public override string GetDescription() { return ""test""; }
    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo) { SdtdConsole.Instance.Output(""mod command ran""); }
}";

    private static void WriteMod(string _folder, string _modInfo, bool _withDll)
    {
        Directory.CreateDirectory(_folder);
        File.WriteAllText(Path.Combine(_folder, "ModInfo.xml"), _modInfo);
        if (!_withDll)
        {
            return;
        }
        // The mod is compiled against the game's and Unity's assemblies so it can derive from the
        // game's mod and command base types; a compile failure fails the test, with the compiler
        // output as its message.
        CompilerParameters options = new CompilerParameters(new[] { "System.dll", "System.Core.dll", typeof(GameManager).Assembly.Location, typeof(UnityEngine.Object).Assembly.Location })
        {
            OutputAssembly = Path.Combine(_folder, "TestMod.dll")
        };
        CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options, ModSource);
        Assert.False(results.Errors.HasErrors, string.Join("\n", results.Output.Cast<string>()));
    }

    private static string Info(string _inner)
    {
        return "<xml><ModInfo>" + _inner + "</ModInfo></xml>";
    }

    [Fact]
    public void ServerLoadsAModRunsItsEventsAndCommandAndSkipsBrokenFolders()
    {
        string data = TestWorld.UseTempDataPath();
        string mods = Path.Combine(data, "Mods");
        WriteMod(Path.Combine(mods, "A_TestMod"), Info("<Name value=\"TestMod\" /><Version value=\"1.2\" />"), true);
        // The log checks expect A_TestMod to load before B_Copy, which reuses its name and is
        // skipped, and C_Broken has no ModInfo.xml at all.
        WriteMod(Path.Combine(mods, "B_Copy"), Info("<Name value=\"TestMod\" />"), false);
        Directory.CreateDirectory(Path.Combine(mods, "C_Broken"));
        // A listener on port 0 makes the OS pick a free port; the listener is released at once and
        // the port is handed to the server for telnet.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string config = TestWorld.Config("ServerIP", "127.0.0.1", "TelnetEnabled", "true", "TelnetPort", port.ToString(), "TelnetPassword", "");
        string host = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.exe");
        ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + host + "\" -dedicated -configfile=\"" + config + "\" -datapath=\"" + data + "\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        };
        StringBuilder output = new StringBuilder();
        using (Process process = Process.Start(info))
        using (new System.Threading.Timer(_ => process.Kill(), null, 120000, System.Threading.Timeout.Infinite))
        {
            string line;
            // Output is collected until the mod's first update line, which shows the server is up
            // and calling the mod; that line itself is not appended.
            while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains("TestMod: first update"))
            {
                output.AppendLine(line);
            }
            using (TcpClient client = new TcpClient("127.0.0.1", port))
            {
                StreamReader reader = new StreamReader(client.GetStream());
                byte[] command = Encoding.UTF8.GetBytes("testmod\r\n");
                client.GetStream().Write(command, 0, command.Length);
                // A null line means the telnet stream closed before the command's output appeared,
                // which fails the assertion below.
                while ((line = reader.ReadLine()) != null && !line.Contains("mod command ran"))
                {
                }
                Assert.NotNull(line);
            }
            // An interrupt signal, not Kill, asks the server to shut down normally so the mod's
            // shutdown hook logs. The rest of stdout is read before waiting up to 20 seconds for
            // the exit.
            Process.Start("kill", "-INT " + process.Id).WaitForExit();
            output.Append(process.StandardOutput.ReadToEnd());
            Assert.True(process.WaitForExit(20000));
        }
        string log = output.ToString();
        Assert.Contains("Loading Mods:", log);
        Assert.Contains("Loaded Mod 'TestMod' Version: 1.2", log);
        Assert.Contains("TestMod: awake", log);
        Assert.Contains("Mod in folder 'B_Copy' is being ignored because the 'ModInfo.xml' indicates its name (TestMod) is already loaded.", log);
        Assert.Contains("Mod in folder 'C_Broken' is missing a 'ModInfo.xml' so will not be loaded.", log);
        Assert.Contains("TestMod: shutdown", log);
    }

    [Fact]
    public void FolderWithTwoModsOrWithoutANameIsRefused()
    {
        string root = Path.GetDirectoryName(TestWorld.TempFile("x", ""));
        string two = Path.Combine(root, "Two");
        // Two ModInfo elements in one file, or a ModInfo with no Name, make LoadFromFolder return
        // null and log a warning, which the logger callback collects.
        WriteMod(two, "<xml><ModInfo><Name value=\"A\" /></ModInfo><ModInfo><Name value=\"B\" /></ModInfo></xml>", false);
        string nameless = Path.Combine(root, "Nameless");
        WriteMod(nameless, Info("<Version value=\"1\" />"), false);
        List<string> warnings = new List<string>();
        Logger.LogCallbackDelegate capture = (_text, _trace, _type) => warnings.Add(_text);
        Logger.Main.LogCallbacks += capture;
        Assert.Null(Mod.LoadFromFolder(two));
        Assert.Null(Mod.LoadFromFolder(nameless));
        Logger.Main.LogCallbacks -= capture;
        Assert.Contains(warnings, _w => _w.Contains("defines 2 Mods in ModInfo.xml"));
        Assert.Contains(warnings, _w => _w.Contains("has no valid 'Name'"));
    }

    [Fact]
    public void ClientStartAddsAModsItemIconsToTheIconAtlas()
    {
        string data = TestWorld.UseTempDataPath();
        string mod = Path.Combine(data, "Mods", "Icons");
        WriteMod(mod, Info("<Name value=\"Icons\" />"), false);
        Directory.CreateDirectory(Path.Combine(mod, "Resources", "Textures"));
        // Any PNG serves as the icon; the atlas is expected to list it under its file name without
        // the extension.
        File.Copy(Path.Combine(data, "Worlds", "Valley", "biomes.png"), Path.Combine(mod, "Resources", "Textures", "modIcon.png"));
        using (TestClient client = new TestClient("Tester", 76561198000000042UL))
        {
            Assert.True(client.RunUntil(() => client.Game.ItemIcons.Contains("modIcon")));
        }
    }
}
