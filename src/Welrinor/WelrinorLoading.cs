using System.Collections;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The loading cover shown while scenes load. ShowLevelLoadingEffect covers the screen, loads
    /// the scene and uncovers it when the scene is in.
    /// </summary>
    public class WelrinorLoading : WelrinorSingletonSafe<WelrinorLoading>
    {
        public GameObject cover;

        public void Show()
        {
            cover.SetActive(true);
        }

        public void Hide()
        {
            cover.SetActive(false);
        }

        public void ShowLevelLoadingEffect(int sceneBuildIndex)
        {
            Show();
            StartCoroutine(LoadScene(sceneBuildIndex));
        }

        private IEnumerator LoadScene(int sceneBuildIndex)
        {
            AsyncOperation loading = WelrinorSceneManager.LoadSceneAsync(sceneBuildIndex);
            yield return new WaitUntil(() => loading.isDone);
            Hide();
        }
    }
}
