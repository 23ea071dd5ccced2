// Stand-in for Unity's SpriteRenderer: holds the sprite and tint.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        private Sprite m_Sprite;

        public Color color = Color.white;
        public bool flipX;
        public bool flipY;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }
}
