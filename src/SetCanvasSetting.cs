/*
 * Points a canvas at a camera and fits its CanvasScaler to the screen's shape. Awake also runs in
 * the editor: it assigns Camera.main when the canvas has no camera and repeats that check after
 * every scene load. In play mode, enabling the component re-checks the camera and sets the
 * width/height match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
[RequireComponent(typeof(Canvas), typeof(CanvasScaler))]
public class SetCanvasSetting : MonoBehaviour
{
    Canvas c;
    [SerializeField] bool enablePixelPerfect = true;
    [SerializeField] bool changeRefResolution = true;
    [SerializeField] RenderMode renderMode = RenderMode.ScreenSpaceCamera;

    void Awake()
    {
        c = GetComponent<Canvas>();
        CheckCamera();
        // Removing before adding keeps at most one subscription of this handler.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        CheckCamera();
    }
    public void CheckCamera()
    {
        if (c.worldCamera == null)
            c.worldCamera = Camera.main;
    }
    void OnEnable()
    {
        if (Application.isPlaying)
        {
            CheckCamera();
            ValidateMatching();
        }
    }
    void ValidateMatching()
    {
        if (Application.isPlaying)
        {
            var cs = GetComponent<CanvasScaler>();
            // Height over width: 1080x2400 gives 2.22, so width is matched (0), and 1200x1500
            // gives 1.25, so height is matched (1). Ratios strictly between 4:3 and 16:9 keep the
            // serialized value.
            float ratio = ((float)Screen.height) / Screen.width;
            if (ratio >= 16f / 9f)
            {
                cs.matchWidthOrHeight = 0f;
            }
            else if (ratio <= 4f / 3f)
            {
                cs.matchWidthOrHeight = 1f;
            }
        }
    }
}
