/*
 * Shows a cross-promotion panel for another app and opens that app's store page when clicked. Show
 * fills the texts (the app's own text in English, random localized reward wording otherwise),
 * starts downloading the least-viewed interstitial image and tweens the panel in, with the footer
 * following once the tween ends. Clean releases the downloaded texture and restores the
 * placeholder; it runs on each new download and after Close finishes tweening out. OpenApp picks
 * an Amazon or Google Play link and falls back to a web address when opening throws.
 */
using UnityEngine;
using System;
using Welrinor;
using Google2u;
using UnityEngine.UI;

public class CrossPromoUI : WelrinorSingletonSafe<CrossPromoUI>
{
    public WelrinorText titleTxt;
    public WelrinorText descriptionTxt;
    public WelrinorText myPromoTxt;
    public Image img;

    public TweenMe footer;
    public Sprite placeholder;

    private PlaneTweener myTweener;
    private RectTransform myRect;

    private Texture2D downloadedInterstitial;
    private int? loadViewTimeout;
    private PromoApp myApp;

    #region Unity methods
    void Awake()
    {
        base.Awake();

        myRect = GetComponent<RectTransform>();
        myTweener = GetComponent<PlaneTweener>();
        // The tweener sits on this same object, so the panel starts hidden until Show tweens it
        // in.
        myTweener.gameObject.SetActive(false);
        footer.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Cancels every LeanTween bound to this object, so none finishes on a disabled panel.
        LeanTween.cancel(gameObject);
    }

    private void ViewLoaded()
    {
        CancelTween();
        WelrinorSingletonSafe<WelrinorLoading>.Instance.Hide();
    }

    #endregion


    #region UI callbacks

    public void Show(PromoApp app, bool autoOpen, WelrinorPivot pivot = WelrinorPivot.None)
    {
        // The placeholder covers the image until this app's download finishes.
        img.overrideSprite = placeholder;
        myApp = app;

        if (WelrinorSingleton<TextStrings>.Instance.IsEnglish())
        {
            titleTxt.Set(app.name);
            descriptionTxt.Set(app.description);
        }
        else
        {
            titleTxt.Set(TextStrings.Get(
               WelrinorRandom.pickRandom(Google2u.Localization.rowIds.ID_UNLOCKED, Google2u.Localization.rowIds.ID_AWARDED, Google2u.Localization.rowIds.ID_YOU_WIN)
               ));

            descriptionTxt.Set(app.name);
        }

        myPromoTxt.Set(TextStrings.Get(
            WelrinorRandom.pickRandom(Google2u.Localization.rowIds.ID_NEWAPP_1, Google2u.Localization.rowIds.ID_NEWAPP_2, Google2u.Localization.rowIds.ID_NEWAPP_3)));

        string interstitialUrl = WelrinorSingleton<AppInstallChecker>.Instance.GetLowestViewed(app.interstitialUrls);
        if (!string.IsNullOrEmpty(interstitialUrl))
        {
            WelrinorSingleton<DownloadImage>.Instance.DownloadValid(interstitialUrl, tex2D =>
            {
                // Clean destroys the previously downloaded texture before the reference is
                // replaced, so the old texture is not left behind.
                Clean();
                downloadedInterstitial = tex2D;
                WelrinorSingleton<AppInstallChecker>.Instance.Viewed(interstitialUrl);
                img.overrideSprite = tex2D.SpriteFromTexture2d();
            }, false);
        }

        if (!WelrinorExtensions.IsNone(pivot))
        {
            myRect.pivot = pivot.ToVector2();
        }

        footer.gameObject.SetActive(false);
        myTweener.Show(() =>
        {
            // Unity reports a destroyed object as null, so the footer is skipped if the panel was
            // destroyed before the tween ended.
            if (this != null && footer != null)
            {
                footer.Show(null);
            }
        });
    }

    public void Close()
    {
        if (this != null && footer != null)
        {
            footer.CloseDisable();
        }

        if (this != null && myTweener != null)
        {
            myTweener.Close(Clean);
        }
    }

    public void Clean()
    {
        if (this != null && downloadedInterstitial != null)
        {
            img.overrideSprite = placeholder;
            Destroy(downloadedInterstitial);
        }
    }


    #endregion

    #region Helper methods

    private string GetGoogleStoreUrl(string path, string toApp, string fromApp)
    {
        // The referrer value is percent-encoded so its inner separators stay inside one query
        // parameter, with fromApp as the campaign.
        string url = string.Format("{0}?id={1}&referrer=utm_source%3Dcalvolin%26utm_medium%3Dinappcross%26utm_campaign%3D{2}", path, toApp, fromApp);
        WelrinorLog.Info("Store Url = " + url);
        return url;
    }

    private void CancelTween()
    {
        if (loadViewTimeout != null)
        {
            LeanTween.cancel(loadViewTimeout.Value);
        }
    }

    #endregion


    public void OpenApp(PromoApp toOpen)
    {
        if (toOpen == null) return;
        // Returns without opening anything when ShowEnableInternet returns true.
        if (WelrinorSingleton<BuyDialog>.Instance.ShowEnableInternet())
        {
            return;
        }
        try
        {
            if (WelrinorLibSetting.IsAmazon() && !string.IsNullOrEmpty(toOpen.amazonPackage))
            {
                try
                {
                    // Amazon builds with an Amazon package try the Amazon store scheme first, then
                    // the web store if that throws.
                    Application.OpenURL("amzn://apps/android?p=" + toOpen.amazonPackage);
                }
                catch (Exception)
                {
                    Application.OpenURL("https://www.amazon.com/gp/mas/dl/android?p=" + toOpen.amazonPackage);
                }
            }
            else
            {
                Application.OpenURL(GetGoogleStoreUrl("market://details", toOpen.package, Communicator.PACKAGE));
            }

        }
        catch (Exception)
        {
            // Any exception from the attempts above ends with the Google Play web page.
            Application.OpenURL(GetGoogleStoreUrl("https://play.google.com/store/apps/details", toOpen.package, Communicator.PACKAGE));
        }
    }

    public void Click()
    {
        // Does nothing until Show has set an app.
        if (myApp != null)
        {
            OpenApp(myApp);
        }
    }

}
