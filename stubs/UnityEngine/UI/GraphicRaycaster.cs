// Stand-in for Unity's GraphicRaycaster: a canvas with it enabled takes touches.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
