// Stand-in for the Unity engine: a scene handle (build index and name).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int m_Handle;

        internal Scene(int handle) => m_Handle = handle;

        public int buildIndex => m_Handle >= 0 ? m_Handle : -1;

        public string name => Engine.SceneName(m_Handle);

        public bool isLoaded => m_Handle == Engine.DontDestroyScene || m_Handle == Engine.activeScene;

        public bool IsValid() => m_Handle != Engine.NoScene;

        public static bool operator ==(Scene a, Scene b)
        {
            return a.m_Handle == b.m_Handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.m_Handle != b.m_Handle;
        }

        public override bool Equals(object other) => other is Scene s && s.m_Handle == m_Handle;

        public override int GetHashCode() => m_Handle;
    }
}
