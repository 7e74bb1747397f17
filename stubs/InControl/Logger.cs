// Stand-in for InControl's Logger (input library): the library's messages go to the engine's log.
namespace InControl
{
    public static class Logger
    {
        public static void LogInfo(string _text)
        {
            UnityEngine.Debug.Log("InControl: " + _text);
        }

        public static void LogWarning(string _text)
        {
            UnityEngine.Debug.LogWarning("InControl: " + _text);
        }
    }
}
