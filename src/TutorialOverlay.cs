using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// Steers the player to one button: a hand points at it, the rest of the screen can be dimmed and
/// blocked. A tap on that button hides the overlay and runs the callback.
/// </summary>
public class TutorialOverlay : WelrinorSingletonSafe<TutorialOverlay>
{
    public GameObject hand;
    public GameObject dim;
    public GameObject blocker;

    WelrinorButtonInteractable target;
    Action onTapped;

    public bool IsShowing
    {
        get { return target != null; }
    }

    public void Show(Vector3 position, WelrinorButtonInteractable target, bool showHand, bool dimBackground, bool blockOthers, Action onTapped)
    {
        Hide();
        this.target = target;
        this.onTapped = onTapped;
        target.AddOnClick(TargetTapped);
        hand.transform.position = position;
        hand.SetActive(showHand);
        dim.SetActive(dimBackground);
        blocker.SetActive(blockOthers);
    }

    public void Hide()
    {
        if (target != null)
        {
            target.RemoveOnClick(TargetTapped);
            target = null;
        }
        hand.SetActive(false);
        dim.SetActive(false);
        blocker.SetActive(false);
    }

    void TargetTapped()
    {
        Action callback = onTapped;
        Hide();
        if (callback != null)
        {
            callback();
        }
    }
}
