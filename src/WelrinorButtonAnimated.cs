/*
 * Animated button that follows the user's animation setting, either driving its Animator or
 * falling back to a color tint. It can show a help arrow and fire the Help, Happy or Normal
 * triggers. The arrow is built from arrowPrefab on the first ShowHelp and then reused: ShowHelp
 * shows it and HideHelp hides it.
 */
using Welrinor;

using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Button))]
public class WelrinorButtonAnimated : WelrinorButtonInteractable
{
    public enum Mode
    {
        UP,
        DOWN,
        NONE
    }

    public Mode mode = Mode.UP;
    public GameObject arrowPrefab;
    public RuntimeAnimatorController buttonController;
    public bool IsHappyOnEnable = false;
    private Animator anim;

    private new void Awake()
    {
        base.Awake();
        anim = GetComponent<Animator>();
    }

    private void Start()
    {
        // With animations on, the Animator drives transitions. With them off, the Animator is
        // disabled, so the trigger methods skip because they check isActiveAndEnabled.
        if (WelrinorSingleton<WelrinorSetting>.Instance.userSetting.animationOn)
        {
            anim.enabled = true;
            button.transition = Selectable.Transition.Animation;
        }
        else
        {
            button.transition = Selectable.Transition.ColorTint;
            anim.enabled = false;
        }
    }

    public void ShowHelp(bool animate = true)
    {
        if (animate && this.anim.isActiveAndEnabled)
            this.anim.SetTrigger("Help");

        // With mode NONE no arrow is built, but an arrow built earlier is still shown below.
        if (helpArrow == null && mode != Mode.NONE)
        {
            helpArrow = Instantiate(arrowPrefab);
            helpArrow.transform.SetParent(transform, false);
            RectTransform arrowRect = helpArrow.GetComponent<RectTransform>();
            // The pivot sits at the arrow's top centre. UP anchors it at the button's bottom
            // centre, while DOWN rotates it 180 degrees and anchors it at the top centre.
            arrowRect.pivot = new Vector2(0.5f, 1f);
            if (mode == Mode.UP)
            {
                arrowRect.anchorMin = new Vector2(0.5f, 0f);
                arrowRect.anchorMax = new Vector2(0.5f, 0f);
            }
            else if (mode == Mode.DOWN)
            {
                arrowRect.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
                arrowRect.anchorMin = new Vector2(0.5f, 1f);
                arrowRect.anchorMax = new Vector2(0.5f, 1f);
            }
        }

        if (helpArrow != null)
        {
            helpArrow.SetActive(true);
        }
    }
    private GameObject helpArrow;

    private new void OnEnable()
    {
        base.OnEnable();
        if (IsHappyOnEnable)
            ShowHappy();
    }

    public void ShowHappy()
    {
        // Unity's object test also skips a destroyed Animator.
        if (this.anim && this.anim.isActiveAndEnabled)
        {
            anim.SetTrigger("Happy");
        }
    }

    public void HideHelp()
    {
        if (this.anim && this.anim.isActiveAndEnabled)
        {
            anim.SetTrigger("Normal");
        }


        if (helpArrow != null)
        {
            helpArrow.SetActive(false);
        }
    }
}
