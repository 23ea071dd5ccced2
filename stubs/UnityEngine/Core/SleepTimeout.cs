// Stand-in for the Unity engine: screen sleep settings.
namespace UnityEngine
{
    public sealed class SleepTimeout
    {
        public const int SystemSetting = -2;
    }
}
