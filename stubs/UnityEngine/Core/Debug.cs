// Stand-in for Unity's UnityEngine.Debug: log lines go to standard error (and the host's Log event).
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.Write(message?.ToString() ?? "Null");

        public static void LogWarning(object message) => Host.Write("Warning: " + message);

        public static void LogError(object message) => Host.Write("Error: " + message);
    }
}
