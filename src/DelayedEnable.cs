/*
 * Hides a set of GameObjects whenever this component is enabled and shows them after a delay,
 * using either a LeanTween delayed call or a coroutine; disabling cancels the pending call and
 * hides them again.
 */
using Welrinor;
using System;
using System.Collections;
using UnityEngine;

public class DelayedEnable : MonoBehaviour
{
    public float delay;
    public GameObject[] toEnable;
    [SerializeField] private bool useLeanTween = true;
    [SerializeField] private bool useUnscaledTime;

    private int? myTween;

    private void Awake()
    {
        Set(false);
    }

    private void OnEnable()
    {
        Set(false);
        if (useLeanTween)
        {
            // The tween id is stored so OnDisable can cancel it; setIgnoreTimeScale lets the delay
            // keep running while Time.timeScale is zero when useUnscaledTime is set.
            myTween = LeanTween.delayedCall(gameObject, delay, () =>
            {
                Set(true);
            }).setUseEstimatedTime(true).setIgnoreTimeScale(useUnscaledTime).id;
        }
        else
        {
            StartCoroutine(DelayCall(delay, () =>
            {
                Set(true);
            }));
        }
    }

    private void OnDisable()
    {
        if (myTween != null)
        {
            LeanTween.cancel(myTween.Value);
        }
        StopAllCoroutines();
        Set(false);
    }

    private void Set(bool val)
    {
        // The this != null check uses Unity's overloaded comparison, so nothing happens once the
        // component is destroyed; null entries are skipped.
        if (this != null && toEnable != null)
        {
            foreach (var item in toEnable)
            {
                if (item != null)
                {
                    item.SetActive(val);
                }
            }
        }
    }

    private IEnumerator DelayCall(float delay, Action onComplete)
    {
        // WaitForSeconds counts scaled time, so useUnscaledTime has no effect on this path.
        yield return new WaitForSeconds(delay);
        onComplete();
    }
}
