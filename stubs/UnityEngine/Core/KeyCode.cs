// Stand-in for the Unity engine: keyboard keys (Escape is the Android back key).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
