/*
 * Filters messages by one static level: ALL passes everything, WARNING drops Dbg and Info, and
 * ERROR leaves only Error, which no level filters.
 */
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The game's log: messages below the set level are dropped, the rest go to Unity's Debug log.
    /// </summary>
    public static class WelrinorLog
    {
        /// <summary>
        /// Member order matters, because Warn compares with &lt;=, so only ALL and WARNING, which
        /// come before ERROR, let warnings through.
        /// </summary>
        public enum LoggingLevel
        {
            ALL,
            WARNING,
            ERROR
        }

        /// <summary>
        /// One level holds for the whole game, and it starts at ALL until SetLoggingLevel changes
        /// it.
        /// </summary>
        private static LoggingLevel level = LoggingLevel.ALL;

        public static void SetLoggingLevel(LoggingLevel value)
        {
            level = value;
        }

        public static void Dbg(string message)
        {
            if (level == LoggingLevel.ALL)
            {
                Debug.Log(message);
            }
        }

        public static void Info(string message)
        {
            if (level == LoggingLevel.ALL)
            {
                Debug.Log(message);
            }
        }

        public static void Warn(string message)
        {
            if (level <= LoggingLevel.WARNING)
            {
                Debug.LogWarning(message);
            }
        }

        public static void Error(string message)
        {
            Debug.LogError(message);
        }
    }
}
