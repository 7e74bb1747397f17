// Stand-in for the engine's legacy UnityEngine.Profiler: while enabled with enableBinaryLog and a
// logFile, the frame loop appends one record per frame (frame number, frame time in seconds) to it.
using System.IO;

namespace UnityEngine
{
    public static class Profiler
    {
        private static bool m_enabled;
        private static BinaryWriter writer;

        public static bool enableBinaryLog { get; set; }

        public static string logFile { get; set; }

        public static bool enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                writer?.Close();
                writer = null;
                if (value && enableBinaryLog && !string.IsNullOrEmpty(logFile))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(logFile)));
                    writer = new BinaryWriter(File.Create(logFile));
                }
            }
        }

        internal static void RecordFrame()
        {
            if (writer != null)
            {
                writer.Write(Time.frameCount);
                writer.Write(Time.unscaledDeltaTime);
                writer.Flush();
            }
        }
    }
}
