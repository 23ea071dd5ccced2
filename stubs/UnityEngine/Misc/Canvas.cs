// Stand-in for Unity's Canvas: holds its sorting and placement settings.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        private Camera m_WorldCamera;

        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool overrideSorting;

        public Camera worldCamera
        {
            get { return m_WorldCamera; }
            set { m_WorldCamera = value; }
        }
    }
}
