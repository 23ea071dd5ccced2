/*
 * Two-button exit or quit dialog that can close itself on a countdown and closes whenever the
 * active scene changes. Both of those paths, like the buttons, go through ButtonClicked, which
 * raises Closed with a text and tweens out before destroying the object.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using System;
using UnityEngine.SceneManagement;

public class WelrinorExitDialogUI : MonoBehaviour, IWelrinorDialog
{
    public WelrinorText descriptionTxt;
    public WelrinorText titleTxt;
    public Button closeButton;
    public Transform buttonParent;
    public Image icon;
    public DisableWelrinorEscape disableEscape;
    [SerializeField] WelrinorDialogButton button2;
    [SerializeField] WelrinorDialogButton button1;
    [SerializeField] GameObject heartObject;
    [SerializeField] GameObject headerHost;
    [SerializeField] GameObject panelHost;
    [SerializeField] GameObject btnClose;
    [SerializeField] GameObject autoQuitMsgBox;
    [SerializeField] WelrinorText timerText;
    [SerializeField] LayoutElement layoutElement;
    PlaneTweener tweener;

    public Action<string> Closed = (string a) => { };

    public void SubscribeClosed(Action<string> subscriber)
    {
        Closed += subscriber;
    }

    public void Initialize(string title, string text, bool showCloseButton,
        string button1Text, string button2Text, Sprite icon, TweenMe.ShowEffect showEffect, WelrinorPivot pivot,
        bool showHeaderHost = false, bool isGameQuitPanel = false, bool autoClose =false, float duration = 0f, string pressedButtonText = "")
    {
        gameObject.SetActive(true);
        // The DisableWelrinorEscape component is on exactly when the close button is hidden,
        // whether or not there is an icon.
        disableEscape.enabled = !showCloseButton;
        titleTxt.Set(title);
        descriptionTxt.Set(text);
        if (icon != null)
        {
            this.icon.sprite = icon;
        }

        btnClose.SetActive(showCloseButton);
        // Both buttons are set even when their text is null or empty.
        button1.Set(button1Text, ButtonClicked);
        button2.Set(button2Text, ButtonClicked);
        headerHost.SetActive(showHeaderHost);
        // A quit panel shows panelHost and hides the heart; otherwise the reverse.
        panelHost.SetActive(isGameQuitPanel);
        heartObject.SetActive(!isGameQuitPanel);
        tweener.showEffect = showEffect;

        if (pivot != WelrinorPivot.None)
        {
            GetComponent<RectTransform>().pivot = pivot.ToVector2();
        }

        tweener.Show(null);
        autoQuitMsgBox.SetActive(false);

        if (autoClose)
        {
            // res counts from 0 to duration over duration seconds, and the text appends
            // (int)(duration - res + 1). With duration 5, res 0.5 shows 5 and res 4.2 shows 1. On
            // completion the dialog acts as if pressedButtonText had been pressed.
            LeanTween.value(this.gameObject, 0, duration, duration).setOnUpdate((float res) =>
             {
                 string timetext = text + "   " +  ((int)(duration - res+1));
                 descriptionTxt.Set(timetext);
             }).setOnComplete(() =>
             {
                 ButtonClicked(pressedButtonText);
             });
        }
    }

    public void ButtonClicked(string text)
    {
        // Unity's null check guards calls that arrive after the dialog was destroyed.
        if (this == null) return;
        WelrinorLog.Dbg("WelrinorDialogUI. Button clicked:" + text);
        Closed(text);
        tweener.Close(() =>
        {
            if (this != null && this.gameObject!=null) Destroy(gameObject);
        });
    }

    private void Awake()
    {
        tweener = GetComponent<PlaneTweener>();
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        // Removing first keeps one subscription across repeated enables.
        SceneManager.activeSceneChanged -= CloseExitDialog;
        SceneManager.activeSceneChanged += CloseExitDialog;
    }
    private void OnDisable()
    {
        SceneManager.activeSceneChanged -= CloseExitDialog;
    }

    public void CloseExitDialog(Scene current, Scene next)
    {
        if (this == null) return;
        // Subscribers receive this fixed sentence as the button text.
        ButtonClicked("Scene changed, hence closing popup");
    }
}
