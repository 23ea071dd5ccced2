// Stand-in for Unity's Renderer: holds what it would draw with; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_Material;

        public int sortingOrder;
        public string sortingLayerName = "Default";

        public Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; }
        }
    }
}
