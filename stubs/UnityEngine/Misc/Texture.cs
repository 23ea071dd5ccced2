// Stand-in for Unity's Texture: a blank image asset with a size.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        public int width => m_Width;
        public int height => m_Height;
    }
}
