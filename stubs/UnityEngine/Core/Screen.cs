// Stand-in for the Unity engine: a fixed portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1080;

        public static int height => 1920;

        public static float dpi => 420f;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        internal static void Reset()
        {
            orientation = ScreenOrientation.Portrait;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }
}
