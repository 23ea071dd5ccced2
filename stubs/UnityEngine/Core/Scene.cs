// Stand-in for the Unity engine: a scene handle (build index).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int m_Handle;

        internal Scene(int handle) => m_Handle = handle;

        public int buildIndex => m_Handle >= 0 ? m_Handle : -1;

        public override bool Equals(object other) => other is Scene s && s.m_Handle == m_Handle;

        public override int GetHashCode() => m_Handle;
    }
}
