using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class TweenImageAlpha : MonoBehaviour
{
    private Image img;

    private void Awake()
    {
        img = GetComponent<Image>();
    }

    private void OnEnable()
    {
        // Color takes 0 to 1 values, so 255 just clamps to full alpha; the image starts opaque
        // black.
        img.color = new Color(0, 0, 0, 255);
        // The fade runs on the renderer's alpha, which an earlier fade left at 0.
        img.canvasRenderer.SetAlpha(1f);
        // Fades to transparent over 3 seconds, scaled by time scale.
        img.CrossFadeAlpha(0, 3, false);
    }

    private void Update()
    {
    }
}
