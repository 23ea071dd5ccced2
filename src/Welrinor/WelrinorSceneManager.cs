using UnityEngine;
using UnityEngine.SceneManagement;

namespace Welrinor
{
    /// <summary>
    /// The game's single way to load scenes.
    /// </summary>
    public class WelrinorSceneManager : WelrinorSingleton<WelrinorSceneManager>
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return SceneManager.LoadSceneAsync(sceneBuildIndex);
        }
    }
}
