// Stand-in for the Unity engine: screen orientations.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1
    }
}
