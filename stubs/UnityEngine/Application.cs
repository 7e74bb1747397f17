// Stand-in for UnityEngine.Application (engine host): data path, platform, quit and the log events.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string m_dataPath = Path.GetFullPath("Data");

        public delegate void LogCallback(string _condition, string _stackTrace, LogType _type);

        public static event LogCallback logMessageReceived;

        public static event LogCallback logMessageReceivedThreaded;

        /// <summary>The folder the host was given (default: the Data folder of the working directory).</summary>
        public static string dataPath
        {
            get { return m_dataPath; }
        }

        /// <summary>Set by the host program before the scene is laid out.</summary>
        public static void SetDataPath(string _path)
        {
            m_dataPath = Path.GetFullPath(_path).TrimEnd('/', '\\');
        }

        public static string persistentDataPath
        {
            get { return Path.Combine(m_dataPath, "..", "UserData"); }
        }

        public static RuntimePlatform platform
        {
            // Only LinuxPlayer or WindowsPlayer here, by the host OS; Unity reports the real
            // platform, such as OSXPlayer.
            get { return Environment.OSVersion.Platform == PlatformID.Unix ? RuntimePlatform.LinuxPlayer : RuntimePlatform.WindowsPlayer; }
        }

        public static bool isEditor
        {
            // Always false in this stub; Unity gives true when running in the editor.
            get { return false; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            EngineLoop.RequestQuit();
        }

        internal static void RaiseLog(string _condition, string _stackTrace, LogType _type)
        {
            logMessageReceivedThreaded?.Invoke(_condition, _stackTrace, _type);
            logMessageReceived?.Invoke(_condition, _stackTrace, _type);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        PS4 = 25,
        XboxOne = 27
    }

}
