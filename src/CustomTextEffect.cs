/*
 * Sets the text, activates and shows the tween panel, and after duration seconds closes it, then
 * runs the optional callback and deactivates the panel.
 */
using System;
using UnityEngine;

public class CustomTextEffect : MonoBehaviour
{
    [SerializeField] private WelrinorText text;
    [SerializeField] private TweenMe tween;

    public void Show(string textToShow, float duration, Action callback)
    {
        text.Set(textToShow);
        tween.gameObject.SetActive(true);
        tween.Show(null);

        LeanTween.delayedCall(gameObject, duration, () =>
        {
            tween.Close(() =>
            {
                if (callback != null)
                {
                    callback();
                }
                
                tween.gameObject.SetActive(false);
            });
        });
    }

}
