/*
 * Starts an asynchronous load of build index 2 and, while it runs, copies its progress into
 * progressImg's fill amount each frame; without an image the loop exits at once and the load
 * simply continues.
 */
using System.Collections;
using System.Collections.Generic;
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{
    private const int LEVEL_INDEX = 2;

    public Image progressImg;

    void Start()
    {
        StartCoroutine(SceneLoadCor());
    }

    IEnumerator SceneLoadCor()
    {
        if (progressImg != null)
        {
            progressImg.fillAmount = 0f;
        }

        AsyncOperation levelLoading = WelrinorSceneManager.LoadSceneAsync(LEVEL_INDEX);

        while (!levelLoading.isDone)
        {
            if (progressImg != null)
            {
                yield return null;
                // The fill is set after yielding, so it always shows the progress from the next
                // frame.
                progressImg.fillAmount = levelLoading.progress;
            }
            else
            {
                break;
            }
        }
    }
}
