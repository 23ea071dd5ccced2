// Stand-in for Unity's HorizontalOrVerticalLayoutGroup.
namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }
}
