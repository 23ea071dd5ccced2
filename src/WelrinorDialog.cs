/*
 * Singleton factory for dialogs. Each Show method instantiates a prefab under this object, keeping
 * the prefab's local layout, initializes it and returns it for the caller to subscribe to. Show
 * and ShowExitDialog also forward the dialog's Closed to the static Closed, passing the dialog's
 * body text and the pressed button's text. ShowBuyPack and ShowBuy do not forward.
 */
using UnityEngine;
using Welrinor;
using System;

public class WelrinorDialog : WelrinorSingletonSafe<WelrinorDialog>
{
    public WelrinorDialogUI dialogUIPrefab;
    public WelrinorPackDialogUI dialogPackUIPrefab;
    public WelrinorBuyDialogUI dialogBuyUIPrefab;
    public WelrinorExitDialogUI dialogExitPrefab;

    public WelrinorDialogUI Show(string text, string title = "", string[] buttonsText = null,
        bool showClose = true, Sprite icon = null, TweenMe.ShowEffect showEffect = TweenMe.ShowEffect.Scale0to1,
        WelrinorPivot pivot = WelrinorPivot.None, string hostAnimName = "", bool showSnowFlake = true, Material _particleSysMaterial = null,
        bool showOverlayOnTop = false, bool isMapButtonTutorial = false)
    {
        WelrinorDialogUI dialog = Instantiate(dialogUIPrefab);
        dialog.gameObject.SetActive(true);
        dialog.transform.SetParent(transform, false);
        // Initialize activates the dialog, builds its buttons and starts its show tween.
        dialog.Initialize(title, text, showClose, buttonsText, icon, showEffect, pivot, hostAnimName, showSnowFlake, _particleSysMaterial, showOverlayOnTop, isMapButtonTutorial);
        dialog.Closed += (buttonText) =>
        {
            if (Closed != null)
            {
                // The body text identifies the dialog: after Show("Quit?", buttonsText: new[] {
                // "Yes" }), clicking Yes raises Closed("Quit?", "Yes").
                Closed(text, buttonText.Clone().ToString());
            }
        };
        return dialog;
    }

    public WelrinorExitDialogUI ShowExitDialog(string text, string title = "", string button1Text = null, string button2Text = null,
       bool showClose = true, Sprite icon = null, TweenMe.ShowEffect showEffect = TweenMe.ShowEffect.Scale0to1,
       WelrinorPivot pivot = WelrinorPivot.None, bool showHeaderHost = false, bool isGameQuitPanel = false, bool autoClose = false, float duration = 0f,
       string pressedButtonText = "")
    {
        WelrinorExitDialogUI dialog = Instantiate(dialogExitPrefab);
        dialog.gameObject.SetActive(true);
        dialog.transform.SetParent(transform, false);
        dialog.Initialize(title, text, showClose, button1Text, button2Text, icon, showEffect, pivot, showHeaderHost
            , isGameQuitPanel, autoClose, duration, pressedButtonText);
        // Same forwarding as Show, including closes caused by the auto-close countdown or by a
        // scene change.
        dialog.Closed += (buttonText) =>
        {
            if (Closed != null)
            {
                Closed(text, buttonText.Clone().ToString());
            }
        };
        return dialog;
    }

    public WelrinorPackDialogUI ShowBuyPack(SeasonalPackManager.PackType theme, Sprite icon, string text,
       BillingManager.Currency toReward, string title, string buttonsText,  WelrinorPivot pivot = WelrinorPivot.None)
    {
        WelrinorPackDialogUI dialog = Instantiate(dialogPackUIPrefab);
        dialog.transform.SetParent(transform, false);
        dialog.InitializeBoost(theme, icon, title, text, toReward, buttonsText, pivot);
        return dialog;
    }

    public WelrinorBuyDialogUI ShowBuy(Sprite icon, string title, string description, string price,
        BillingManager.Currency toReward, string bonusCoin="", bool showRibbon = false, WelrinorPivot pivot = WelrinorPivot.None, string hostAnimName = null)
    {
        WelrinorBuyDialogUI dialog = Instantiate(dialogBuyUIPrefab);
        dialog.transform.SetParent(transform, false);
        dialog.gameObject.SetActive(true);
        // showRibbon becomes the dialog's coin-sale flag, which shows the ribbon and plays the
        // coin-sale sound.
        dialog.Initialize(icon, title, description, price, bonusCoin, showRibbon, pivot, hostAnimName);
        return dialog;
    }

    /// <summary>
    /// Static, so subscribers persist across dialogs and scenes until they remove themselves. It
    /// starts with an empty handler.
    /// </summary>
    public static Action<string, string> Closed = (string a, string b) => { };
}
