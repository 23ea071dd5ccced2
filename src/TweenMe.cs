using System;
using UnityEngine;

/// <summary>
/// Shows and closes a panel with a tween over frames: Show activates it and runs the show
/// effect; the close forms run it back and deactivate the panel (or not). Each callback runs
/// when its tween ends; a new Show or Close cancels the running one and its callback.
/// </summary>
public class TweenMe : MonoBehaviour
{
    public enum ShowEffect
    {
        Scale0to1
    }

    public ShowEffect showEffect = ShowEffect.Scale0to1;
    public float showTime = 0.3f;
    public float closeTime = 0.2f;

    private int tweenId = -1;

    public void Show(Action onDone = null)
    {
        gameObject.SetActive(true);
        Run(0f, 1f, showTime, onDone, false);
    }

    public void Close(Action onDone = null)
    {
        Run(transform.localScale.x, 0f, closeTime, onDone, true);
    }

    public void CloseDisable()
    {
        Close(null);
    }

    /// <summary>Closes but leaves the panel active (at scale 0).</summary>
    public void CloseWithoutDisable(Action onDone)
    {
        Run(transform.localScale.x, 0f, closeTime, onDone, false);
    }

    private void Run(float from, float to, float time, Action onDone, bool disable)
    {
        if (tweenId >= 0)
        {
            LeanTween.cancel(tweenId);
        }
        SetScale(from);
        tweenId = LeanTween.value(gameObject, SetScale, from, to, time).setOnComplete(() =>
        {
            tweenId = -1;
            if (disable)
            {
                gameObject.SetActive(false);
                // Back to full size, so a plain SetActive(true) shows it whole.
                SetScale(1f);
            }
            if (onDone != null)
            {
                onDone();
            }
        }).id;
    }

    private void SetScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, 1f);
    }
}
