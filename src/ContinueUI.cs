/*
 * Runs the continue offer shown when a run fails. SetStyle prices it, and ShowUI opens the panel
 * with a nine-second countdown; if the countdown runs out, ClosePressed runs as if the player had
 * declined. The player can pay gems, watch a rewarded video or decline: normal levels add balls
 * and report to LevelPlayMonitor, while the Infinte game type only resumes play. LevelStarted must
 * run before each level, since it resets the price step and subscribes CheckVisibility to the ad
 * events that can reveal the video button.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.UI;
using Google2u;

public class ContinueUI : MonoBehaviour
{
    public const float CONTINUE_TIME = 9f;
    private const int CONTINUE_BALLS = 9;
    public CountdownTimer timer;
    /// <summary>
    /// Index into AppConfig.ContinueCost, set from the level in LevelStarted and raised after each
    /// paid continue, so each purchase within a level costs the next step.
    /// </summary>
    private int continueCounter;
    /// <summary>
    /// Counts video continues; LevelStarted does not reset it, so CanShowRewardedVideo allows one
    /// video continue for the lifetime of this component.
    /// </summary>
    private int videoContinueCounter;
    private int continuePrice;
    /// <summary>
    /// Balls granted by a video continue, drawn again from CONTINUE_REWARDED_VIDEO_BALLS each time
    /// the panel is styled.
    /// </summary>
    private int videoBubbles;
    public WelrinorText costText;
    public WelrinorText title;
    public WelrinorText description;
    private const int MAX_PURCHASE_AMOUNT = 30;
    [SerializeField]
    private PlaneTweener myTweener;
    [SerializeField]
    private WelrinorAudioSource audioSource;
    [SerializeField]
    private GameObject rewardedAd;
    [SerializeField]
    private WelrinorText videoBubbleText;
    [SerializeField]
    private WelrinorText coinBubbleText;

    private GameplayController controller { get { return WelrinorSingletonScene<GameplayController>.Instance; } }

    public void LevelStarted()
    {
        continueCounter = 0;
        // Higher levels start further along the price table, one step per threshold passed: level
        // 250 starts at index 1 and level 950 at index 5, which needs ContinueCost to hold at
        // least six entries. Other game types start at index 0.
        if (controller.GameType == GameType.Normal)
        {
            if (GlobalData.GetCurrentLevel() > 100)
            {
                continueCounter++;
            }
            if (GlobalData.GetCurrentLevel() > 300)
            {
                continueCounter++;
            }
            if (GlobalData.GetCurrentLevel() > 500)
            {
                continueCounter++;
            }
            if (GlobalData.GetCurrentLevel() > 700)
            {
                continueCounter++;
            }
            if (GlobalData.GetCurrentLevel() > 900)
            {
                continueCounter++;
            }
        }

        // Removing before adding keeps a single subscription per handler when LevelStarted runs
        // again for the next level.
        GoogleMobileAd.OnRewardedVideoLoaded -= CheckVisibility;
        GoogleMobileAd.OnRewardedVideoAdClosed -= CheckVisibility;
        GoogleMobileAd.OnRewardedVideoLoaded += CheckVisibility;
        GoogleMobileAd.OnRewardedVideoAdClosed += CheckVisibility;
    }

    void OnEnable()
    {
    }

    void OnDestroy()
    {
        // Detaches from the static ad events so they no longer call into a destroyed panel.
        GoogleMobileAd.OnRewardedVideoLoaded -= CheckVisibility;
        GoogleMobileAd.OnRewardedVideoAdClosed -= CheckVisibility;
    }

    private void SetStyle()
    {
        // The video button starts hidden; ShowUI and CheckVisibility decide whether to reveal it.
        rewardedAd.SetActive(false);
        videoBubbles = AppConfig.CONTINUE_REWARDED_VIDEO_BALLS.pickRandom();
        if (controller.GameType == GameType.Infinte)
        {
            // The Infinte price grows with play time. modifyRate is minutes played clamped to 1–3,
            // so 150 seconds gives 2.5 and, with an adjust factor of 1, a price of 25; the result
            // is capped at 100.
            float modifyRate = Mathf.Clamp(WelrinorSingletonScene<NGameplayController>.Instance.GameplayDuration / 60f, 1f, 3f);
            title.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_NEVERLAND_CONTINUE_TITLE_2));
            description.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_NEVERLAND_CONTINUE));
            continuePrice = (int)Mathf.Min(100, 10 * AppConfig.ConfigAdjustFactor * modifyRate); // Max = 100, default = 10                       
            costText.Set((WelrinorStringLib.getNumberString(continuePrice, true)));
        }
        else
        {
            title.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_CONTINUE_TITLE));
            description.Set(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_CONTINUE_DESCRIPTION, CONTINUE_BALLS));
            // The normal price is the current ContinueCost step scaled by the adjust factor,
            // truncated, then capped by MAX_CONTINUE_COST.
            continuePrice = Mathf.Min(AppConfig.MAX_CONTINUE_COST, (int)(AppConfig.ConfigAdjustFactor * AppConfig.ContinueCost[continueCounter]));
            costText.Set(WelrinorStringLib.getNumberString(continuePrice, true));
            videoBubbleText.Set("+" + videoBubbles);
        }
    }

    public void ShowUI(bool enabled)
    {
        if (enabled)
        {
            // SetStyle must run first, because the shown report and the labels use the price it
            // computes.
            SetStyle();
            if (WelrinorSingleton<LevelPlayMonitor>.HasInstance && controller.GameType != GameType.Infinte)
            {
                WelrinorSingleton<LevelPlayMonitor>.Instance.ContinueShown(continuePrice);
            }
            // If the countdown ends without a choice, ClosePressed runs and the game ends.
            timer.StartTimer(CONTINUE_TIME, () => { ClosePressed(); });
            // In Infinte mode the video button is toggled at once; otherwise it tweens in only
            // after the panel finishes showing.
            if (controller.GameType == GameType.Infinte)
            {
                rewardedAd.SetActive(CanShowRewardedVideo());
                myTweener.Show(null);
            }
            else
            {
                myTweener.Show(() =>
                {
                    if (CanShowRewardedVideo())
                    {
                        rewardedAd.GetComponent<TweenMe>().Show(null);
                    }
                });
            }
        }
        else
        {
            gameObject.SetActive(false);
            if (rewardedAd.activeSelf && controller.GameType == GameType.Normal)
            {
                rewardedAd.SetActive(false);
            }
        }
    }

    public void ClosePressed()
    {
        // The decline is reported only outside Infinte mode, matching how the shown report is
        // sent.
        if (WelrinorSingleton<LevelPlayMonitor>.HasInstance && controller.GameType != GameType.Infinte)
        {
            WelrinorSingleton<LevelPlayMonitor>.Instance.ContinueDeclined(continuePrice);
        }
        // Game over is triggered only after the close tween completes, so the panel animates out
        // first.
        myTweener.Close(() =>
        {
            audioSource.Stop();
            controller.GameOverAfterContinue();
        });
        if (controller.GameType == GameType.Infinte)
        {
            rewardedAd.SetActive(false);
        }
        else if (rewardedAd.activeSelf)
        {
            rewardedAd.GetComponent<TweenMe>().CloseDisable();
        }
    }

    public void ContinuePressed()
    {

        audioSource.Stop();
        WelrinorSingletonSafe<BaseManager>.Instance.CreatePlayAudioObject(WelrinorSingletonSafe<BaseManager>.Instance.sfxUI.button, BaseManager.TAP_VOL, false);
        // When there are too few gems, the timer is stopped so the offer cannot expire while the
        // diamond shop popup is open.
        if (WelrinorSingleton<ItemManager>.Instance.TrySpendGems(continuePrice, ReasonLabel.ContinueBuy))
        {
            if (controller.GameType != GameType.Infinte)
            {
                controller.AddMoreBall(CONTINUE_BALLS, true);
                WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_BALLS, CONTINUE_BALLS), 4f);
                // Clamping keeps the index inside ContinueCost, so once the last step is reached
                // every further continue costs the final price.
                continueCounter = Mathf.Clamp(continueCounter + 1, 0, AppConfig.ContinueCost.Length - 1);
                if (WelrinorSingleton<LevelPlayMonitor>.HasInstance)
                {
                    WelrinorSingleton<LevelPlayMonitor>.Instance.ContinuePurchased(continuePrice);
                }
            }
            controller.GameContinued();
        }
        else
        {
            timer.Stop();
            WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP, "Continue");
        }
    }

    public void RewardedVideoPressed()
    {
        // The button is hidden and the timer stopped before the video, so the countdown cannot
        // close the panel during the ad.
        if (controller.GameType == GameType.Infinte)
        {
            rewardedAd.SetActive(false);
        }
        else if (rewardedAd.activeSelf)
        {
            rewardedAd.GetComponent<TweenMe>().CloseDisable();
        }
        audioSource.Stop();
        timer.Stop();
        WelrinorGoogleAnalytics.Instance.SendEventHit("Ads", "Video", controller.GameType != GameType.Infinte ? "Continue" : "NeverlandContinue", 1);
        WelrinorSingleton<AdvManager>.Instance.ShowRewardedVideo(() =>
        {
            // The count is taken inside the callback, so only a video that reaches this callback
            // uses up the single allowed video continue.
            videoContinueCounter++;
            if (controller.GameType != GameType.Infinte)
            {
                controller.AddMoreBall(videoBubbles, true);
                WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_BALLS, videoBubbles), 4f);
                if (WelrinorSingleton<LevelPlayMonitor>.HasInstance)
                {
                    WelrinorSingleton<LevelPlayMonitor>.Instance.ContinuedByVideo(videoBubbles);
                }
            }

            controller.GameContinued();
        });
    }

    /// <summary>
    /// Runs when a rewarded video loads or closes, so the button can appear once an ad becomes
    /// available.
    /// </summary>
    private void CheckVisibility()
    {
        if (controller.GameType == GameType.Infinte)
        {
            rewardedAd.SetActive(CanShowRewardedVideo());
        }
        else
        {
            if (CanShowRewardedVideo())
            {
                rewardedAd.GetComponent<TweenMe>().Show(null);
            }
        }
    }

    private bool CanShowRewardedVideo()
    {
        // Normal levels need an available ad, no earlier video continue, the level at or past
        // CONTINUE_REWARDED_VIDEO and at most 50 recorded in-app dollars. Infinte needs only the
        // ad and no earlier video continue.
        return WelrinorSingleton<AdvManager>.Instance.HasRewardedVideo(true) && (controller.GameType != GameType.Infinte ? (videoContinueCounter < 1 && GlobalData.GetCurrentLevel() >= UnlockManager.CONTINUE_REWARDED_VIDEO && WelrinorSingleton<LocalAnalytics>.Instance.GetDollarsInAppPurchase() <= 50) : videoContinueCounter < 1);
    }
}
