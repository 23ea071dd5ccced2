// Stand-in for the Unity engine: scene loading; scenes are built by the builders the host registered.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => new Scene(Engine.activeScene);

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);

        /// <summary>
        /// The mode is ignored here, unlike Unity, where Additive keeps the open scenes.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Engine.RequestLoad(sceneBuildIndex, false);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => Engine.RequestLoad(sceneBuildIndex, true);

        internal static void RaiseLoaded(Scene previous, Scene scene)
        {
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
            activeSceneChanged?.Invoke(previous, scene);
        }

        internal static void Reset()
        {
            sceneLoaded = null;
            activeSceneChanged = null;
        }
    }
}
