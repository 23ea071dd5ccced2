// Stand-in for the Unity engine: how much stack trace the log keeps.
namespace UnityEngine
{
    public enum StackTraceLogType
    {
        None = 0,
        ScriptOnly = 1
    }
}
