// Stand-in for Unity's RenderMode (how a Canvas is placed).
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera
    }
}
