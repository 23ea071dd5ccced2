// Stand-in for the Unity engine: the running player (an Android phone run by the host).
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_DataPath;

        public static bool isPlaying => true;

        public static string persistentDataPath
        {
            get { return s_DataPath ?? (s_DataPath = Path.Combine(System.AppContext.BaseDirectory, "PersistentData")); }
            internal set { s_DataPath = value; }
        }

        public static string version => "1.0";

        /// <summary>The player setting of the app's id, which the host sets.</summary>
        public static string identifier => Host.Identifier;

        public static SystemLanguage systemLanguage => Host.SystemLanguage;

        public static int targetFrameRate { get; set; } = -1;

        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);

        public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType)
        {
        }

        internal static void Reset()
        {
            targetFrameRate = -1;
        }
    }
}
