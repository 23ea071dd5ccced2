// Stand-in for Unity's GridLayoutGroup.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 spacing = Vector2.zero;
    }
}
