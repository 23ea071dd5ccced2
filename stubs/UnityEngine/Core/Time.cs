// Stand-in for the Unity engine: game time, advanced only by the host's frames.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_Unscaled;
        internal static float s_DeltaTime, s_UnscaledDeltaTime;
        internal static float s_TimeScale = 1f;
        internal static int s_FrameCount;

        internal static void Reset()
        {
            s_Time = s_Unscaled = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_TimeScale = 1f;
            s_FrameCount = 0;
            fixedDeltaTime = 0.02f;
        }

        internal static void Advance(float unscaledStep)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = unscaledStep;
            // The step is not capped, unlike Unity, which limits deltaTime to
            // Time.maximumDeltaTime.
            s_DeltaTime = unscaledStep * s_TimeScale;
            s_Unscaled += unscaledStep;
            s_Time += s_DeltaTime;
        }

        public static float time => (float)s_Time;

        public static float deltaTime => s_DeltaTime;

        public static float unscaledTime => (float)s_Unscaled;

        public static float unscaledDeltaTime => s_UnscaledDeltaTime;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;
    }
}
