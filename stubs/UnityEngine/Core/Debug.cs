// Stand-in for the Unity engine: the log, written to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            // Non-Log entries get a type prefix, unlike Unity's own messages.
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.Error.WriteLine(prefix + message);
        }

        public static void Log(object message) => Write(LogType.Log, message);

        public static void LogWarning(object message) => Write(LogType.Warning, message);

        public static void LogError(object message) => Write(LogType.Error, message);

        public static void LogException(Exception exception) => Write(LogType.Exception, exception);
    }
}
