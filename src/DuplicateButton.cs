/*
 * A button that, after its own click handling, also fires dupButton's click, either at once or
 * after delayTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[RequireComponent(typeof(Button))]
public class DuplicateButton : WelrinorButtonInteractable
{

    public WelrinorButtonInteractable dupButton;
    public bool addDelay;
    [SerializeField]
    private bool timeIndependent;
    [SerializeField]
    private float delayTime = 0.5f;

    protected override void OnClick()
    {
        base.OnClick();
        if (addDelay)
        { 
            // With timeIndependent set, the delay counts real time, so it still elapses while the
            // game's time scale is zero.
            LeanTween.delayedCall(gameObject, delayTime,() =>
            {
                Fire();
            }).setUseEstimatedTime(timeIndependent);

        }
        else
        {
            Fire();
        }
    }

    private void Fire()
    {
        // Interactability is checked when Fire runs, which is after any delay.
        if (dupButton != null && dupButton.IsInteractable)
        {
            dupButton.FireClick();
        }
    }
}
