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

        public static string streamingAssetsPath
        {
            get { return Path.Combine(m_dataPath, "StreamingAssets"); }
        }

        public static string temporaryCachePath
        {
            get { return Path.GetTempPath(); }
        }

        public static RuntimePlatform platform
        {
            get { return Environment.OSVersion.Platform == PlatformID.Unix ? RuntimePlatform.LinuxPlayer : RuntimePlatform.WindowsPlayer; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isBatchMode
        {
            get { return true; }
        }

        public static bool runInBackground { get; set; } = true;

        public static int targetFrameRate { get; set; } = -1;

        public static string version
        {
            get { return "1.0"; }
        }

        public static string unityVersion
        {
            get { return "stand-in"; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static void Quit()
        {
            EngineLoop.RequestQuit();
        }

        public static void OpenURL(string _url)
        {
            Debug.Log("OpenURL: " + _url);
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

    public enum SystemLanguage
    {
        English = 10,
        French = 14,
        German = 15,
        Spanish = 34,
        Unknown = 42
    }
}
