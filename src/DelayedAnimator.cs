/*
 * Keeps the listed animators off for delay seconds after each enable, then turns them on and
 * restarts their objects. Disabling cancels the wait and switches them off again.
 */
using UnityEngine;

public class DelayedAnimator : MonoBehaviour
{
    public Animator[] animators;
    public float delay = 1f;

    void OnEnable()
    {
        Deactivate();
        // Calling OnDisable cancels any delayed call still pending from an earlier enable.
        OnDisable();
        LeanTween.delayedCall(gameObject, delay, Activate);
    }

    void OnDisable()
    {
        LeanTween.cancel(gameObject);
        Deactivate();
    }

    void Deactivate()
    {
        foreach (Animator animator in animators)
        {
            if (animator != null)
            {
                animator.enabled = false;               
            }
        }
    }

    void Activate()
    {
        foreach (Animator animator in animators)
        {
            if (animator != null)
            {
                animator.enabled = true;
                animator.gameObject.SetActive(false);
                animator.gameObject.SetActive(true);
            }
        }
    }
}
