using System;
using UnityEngine;
using UnityEngine.UI;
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

    public void Show(Vector3 position, WelrinorButtonInteractable target, bool showHand, bool dimBackground, bool blockOthers, Action onTapped)
    {
        Hide();
        this.target = target;
        this.onTapped = onTapped;
        target.GetComponent<Button>().onClick.AddListener(TargetTapped);
        hand.transform.position = position;
        hand.SetActive(showHand);
        dim.SetActive(dimBackground);
        blocker.SetActive(blockOthers);
    }

    public void Hide()
    {
        if (target != null)
        {
            target.GetComponent<Button>().onClick.RemoveListener(TargetTapped);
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
