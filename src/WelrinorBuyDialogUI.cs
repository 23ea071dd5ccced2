/*
 * Purchase dialog that starts hidden, is filled and shown by Initialize, and destroys itself after
 * closing. The buy button carries the price as its label, so Closed receives the price text on a
 * purchase and an empty string from ClosePressed. Subscribers hear Closed before the close tween
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using System;
using Spine.Unity;

public class WelrinorBuyDialogUI : MonoBehaviour, IWelrinorDialog
{
    public WelrinorText titleText;
    public WelrinorText descriptionText;
    public WelrinorText price;
    public Image icon;
    public WelrinorDialogButton buyButton;

    [SerializeField] WelrinorText bonusCoinTxt;
    [SerializeField] GameObject ribbon;
    [SerializeField] SkeletonGraphic hostSkeleton;

    PlaneTweener tweener;

    /// <summary>
    /// Starts with an empty handler so it can be invoked without a null check.
    /// </summary>
    public Action<string> Closed = (string a) => { };

    public void SubscribeClosed(Action<string> subscriber)
    {
        Closed += subscriber;
    }

    private void Awake()
    {
        tweener = GetComponent<PlaneTweener>();
        // Hidden on creation so nothing shows until Initialize.
        gameObject.SetActive(false);
    }

    public void Initialize(Sprite icon, string title, string description, string price, string bonusCoin, bool isCoinSaleDialog, WelrinorPivot pivot, string hostAnimName = null)
    {
        gameObject.SetActive(true);
        if (icon != null)
        {
            this.icon.sprite = icon;
        }
        titleText.Set(title);
        descriptionText.Set(description);
        // Clicking passes the price label to ButtonClicked.
        buyButton.Set(price, ButtonClicked);
        bonusCoinTxt.Set(bonusCoin);
        ribbon.SetActive(isCoinSaleDialog);

        if (pivot != WelrinorPivot.None)
        {
            GetComponent<RectTransform>().pivot = pivot.ToVector2();
        }

        if (isCoinSaleDialog)
            WelrinorSingletonSafe<BaseManager>.Instance.CreatePlayAudioObject(WelrinorSingletonSafe<BaseManager>.Instance.sfxUI.coinSalePopUp);

        if (hostSkeleton != null)
        {
            // With no animation name the host is hidden. Otherwise the named animation loops on
            // track 0.
            if (string.IsNullOrEmpty(hostAnimName))
                hostSkeleton.gameObject.SetActive(false);
            else
                hostSkeleton.AnimationState.SetAnimation(0, hostAnimName, true);
        }
        else
        {
            Debug.LogWarning("Host Missing, Are we using any? so add here!");
        }

        // Outside play mode the dialog is filled but not tweened in.
        if (Application.isPlaying)
            tweener.Show(null);
    }

    public void ClosePressed()
    {
        ButtonClicked(string.Empty);
    }

    public void ButtonClicked(string text)
    {
        Closed(text);
        tweener.Close(() =>
        {
            Destroy(gameObject);
        });
    }
}
