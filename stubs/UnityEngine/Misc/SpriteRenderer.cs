// Stand-in for Unity's SpriteRenderer: holds the sprite.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }
}
