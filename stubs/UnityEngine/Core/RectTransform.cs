// Stand-in for the Unity engine: the UI transform (every GameObject's transform is one here).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        // Size follows the anchors' share of the parent's size plus sizeDelta; a root (a canvas) spans the screen.
        public Rect rect
        {
            get
            {
                RectTransform p = m_Parent as RectTransform;
                float w = p is null ? Screen.width : sizeDelta.x + (anchorMax.x - anchorMin.x) * p.rect.width;
                float h = p is null ? Screen.height : sizeDelta.y + (anchorMax.y - anchorMin.y) * p.rect.height;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
    }
}
