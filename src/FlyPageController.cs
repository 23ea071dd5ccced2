using TMPro;
using UnityEngine;

/// <summary>
/// The notepad of a countdown: each new number is written on the top page while the previous
/// page flies off (a copy tweened away by flyOffset, then hidden).
/// </summary>
public class FlyPageController : MonoBehaviour
{
    public TextMeshProUGUI pageText;
    public RectTransform flyingPage;
    public TextMeshProUGUI flyingPageText;
    public Vector3 flyOffset = new Vector3(0f, 400f, 0f);
    public float flyTime = 0.4f;

    private Vector3 flyingPageStart;

    private void Awake()
    {
        flyingPageStart = flyingPage.localPosition;
    }

    /// <summary>Starts a fresh pad for a countdown of totalTime seconds: blank top page, no page in flight.</summary>
    public void OnStartFlyEvent(float totalTime)
    {
        LeanTween.cancel(flyingPage.gameObject);
        flyingPage.localPosition = flyingPageStart;
        flyingPage.gameObject.SetActive(false);
        pageText.text = string.Empty;
    }

    public void OnTextChangeEvent(string text)
    {
        if (!string.IsNullOrEmpty(pageText.text))
        {
            LeanTween.cancel(flyingPage.gameObject);
            flyingPageText.text = pageText.text;
            flyingPage.localPosition = flyingPageStart;
            flyingPage.gameObject.SetActive(true);
            LeanTween.moveLocal(flyingPage.gameObject, flyingPageStart + flyOffset, flyTime).setOnComplete(() =>
            {
                flyingPage.gameObject.SetActive(false);
            });
        }
        pageText.text = text;
    }
}
