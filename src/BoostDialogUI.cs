/*
 * Decides what happens when the player asks for a boost, then does it. Depending on whether a
 * level is in play, the boost kind and the purchased count, it toggles a pre-level boost, applies
 * one at once, spends one and flies its icon to the loaded bubble, or opens a purchase dialog of
 * buy options. A purchase through the dialog goes through BoostManager and then either spends and
 * flies a gameplay boost one frame later or re-enters BoostButtonPressed for other kinds. Board
 * touch is off while the dialog is up or an icon flies, and isBoostFlying keeps the dialog's close
 * from turning it back on mid-flight.
 */
using Welrinor;
using Google2u;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using static Welrinor.Constants;
using DG.Tweening;
using rowIds = Google2u.Localization.rowIds;

// Is also used to show paid boost PopUp
public class BoostDialogUI : WelrinorSingletonSafe<BoostDialogUI>
{
    public PlaneTweener content;
    public WelrinorText titleText;
    public WelrinorText descriptionText;
    /// <summary>
    /// Filled in Awake from all children, inactive ones included; a null value means Awake has not
    /// run yet, which the public entry points check so they can run it themselves when called
    /// first.
    /// </summary>
    private BuyBoostItemUI[] buyBoostItems;
    public WelrinorAudioSource myAudio;
    /// <summary>
    /// The boost the dialog is working on. BoostButtonPressed sets it, and Show, BuyBoostPressed
    /// and BoostAwardDelay read it later, so a purchase applies to whichever boost was last
    /// pressed.
    /// </summary>
    private BoostType myBoost;
    public Image icon;
    public GameObject imgPrefab;
    public TweenMe coins;

    public GameObject boostPower_Arrow;
    public GameObject boostPower_DoubleScore;
    public GameObject boostPower_ThreeBubble;
    [SerializeField] private WelrinorEscapeButton welrinorEscapeButton;
    [SerializeField] GameObject boostPower_Splash;
    [SerializeField] GameObject boostPower_PlusBalls;
    [SerializeField] GameObject boostPower_Freeze;
    [SerializeField] GameObject boostPower_Parachute;
    [SerializeField] GameObject boostPower_SuperBomb;
    [SerializeField] GameObject boostPower_Sheild;
    [SerializeField] GameObject boostPower_DoubleCollectiable;

    /// <summary>
    /// Start point for the flying icon; when null the icon keeps the prefab's local position under
    /// this dialog.
    /// </summary>
    Transform spawnPos;
    /// <summary>
    /// Multiplier on each boost's base cost, 1 until Awake reads it from AppConfig.
    /// </summary>
    float configAdjustFactor = 1;
    /// <summary>
    /// True from the start of SpawnMoveToBubble until its tween completes; ClosePressed reads it so
    /// it does not turn touch on while an icon is still travelling.
    /// </summary>
    bool isBoostFlying;

    /// <summary>
    /// Returns null instead of failing when no GameplayController exists, so callers can test for a
    /// running level.
    /// </summary>
    private GameplayController controller
    {
        get
        {
            if (GameplayController.HasInstance)
                return GameplayController.Instance;
            return null;
        }
    }

    private GameSceneController gameSceneController
    {
        get
        {
            if (GameSceneController.HasInstance)
                return GameSceneController.Instance;
            return null;
        }
    }

    private ArrowController arrowController
    {
        get
        {
            if (GameplayController.HasInstance)
                return GameplayController.Instance._shootArrow;
            return null;
        }
    }

    void Awake()
    {
        // Runs from Unity or from the null checks in the public methods. It caches the buy items
        // and starts with the dialog and coin display hidden.
        base.Awake();

        buyBoostItems = GetComponentsInChildren<BuyBoostItemUI>(true);

        content.gameObject.SetActive(false);
        coins.gameObject.SetActive(false);

        configAdjustFactor = AppConfig.ConfigAdjustFactor;
    }

    int GetCost(BoostType myBoost)
    {
        // The cast truncates, so with a factor of 1.5 a base cost of 25 gives 37.5, shown as 37.
        return (int)(configAdjustFactor * BoostManager.Instance.GetOrigCost(myBoost));
    }

    void Show(bool showTutorialOverlay = false)
    {
        // Only specific boosts get a dialog; for other kinds Show closes instead, which also
        // restores the top panel.
        if (myBoost.IsSpecific())
        {
            titleText.Set(myBoost.GetName());
            descriptionText.Set(myBoost.GetDescription());
        }
        else
        {
            ClosePressed(); return;
        }
        // With the tutorial overlay up, escape is disabled, so the player has to take the
        // highlighted option.
        welrinorEscapeButton.enabled = !showTutorialOverlay;

        icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetBoostIconSprite(myBoost);

        BuyBoostItemUI tutorialBoost = null;
        foreach (BuyBoostItemUI b in buyBoostItems)
        {
            // Every item gets the same icon, unit cost and boost; the item's own count decides
            // which one the tutorial can point at.
            b.Set(WelrinorSingletonSafe<SpriteLoader>.Instance.GetBoostIconSprite(myBoost), GetCost(myBoost), myBoost);
            if (showTutorialOverlay)
            {
                // In tutorial mode only the item whose count equals the free count for its
                // category stays enabled. If none matches, tutorialBoost stays null and no overlay
                // is shown.
                if ((myBoost.IsGameplayBoost() && b.count == BoostManager.FREE_INGAME_BOOST_COUNT) ||
                    (!myBoost.IsGameplayBoost() && b.count == BoostManager.FREE_PRELEVEL_BOOST_COUNT))
                {
                    tutorialBoost = b;
                }
                else
                {
                    b.enabled = false;
                }
            }
            else
            {
                b.enabled = true;
            }
        }

        // The overlay is placed in the open-animation callback, so it uses the item's position
        // once the panel has finished moving.
        content.Show(() =>
        {
            if (showTutorialOverlay && tutorialBoost != null)
            {
                TutorialOverlay.Instance.Show(tutorialBoost.transform.position, tutorialBoost, true, true, true, null);
            }
        });
        if (gameSceneController != null)
            gameSceneController.ShowTopPanel(false, true);
        coins.gameObject.SetActive(true);

        // Taps on the board are blocked while the dialog is up. ClosePressed turns them back on
        // once the close animation ends, or a bought boost's flight once it lands.
        if (controller != null)
            controller.IsGameTouchActive = false;
    }

    /// <summary>
    /// Runs the boost decision when no GameplayController exists or the bird is still trapped;
    /// otherwise it returns at once. Each early return ends the request without opening the dialog,
    /// and reaching the end opens it.
    /// </summary>
    public void BoostButtonPressed(BoostType boost, Transform spawnPos = null)
    {
        Debug.Log("BoostButtonPressed: " + boost);
        if (controller == null)
        {
            if (buyBoostItems == null) Awake();

            myBoost = boost;
            this.spawnPos = spawnPos;

            // To handle case where ingame pre level boost is somehow called.
            if (IsGameActive() && boost.IsPreLevelBoost() && !boost.IsNeverlandBoost())
            {
                WelrinorLog.Error("Game is active and buying pre level boost");
                return;
            }
            // A gameplay boost needs a level in play, because using it changes the loaded bubble.
            if (!IsGameActive() && boost.IsGameplayBoost())
            {
                WelrinorLog.Error("Game is not active and buying game level boost");
                return;
            }

            // A pre-level boost with a positive purchased count is toggled on instead of opening
            // the dialog. A Neverland boost inside a game level is applied at once through
            // AwardBoost, with no count check or spend here. A Neverland boost on the map with
            // nothing purchased falls through to the dialog.
            if (boost.IsPreLevelBoost())
            {
                if (boost.IsNeverlandBoost())
                {
                    if (Constants.Levels.IsMap())
                    {
                        if (BoostManager.Instance.boostPurchased[boost] > 0)
                        {
                            WelrinorLog.Info("Toggle neverland level boost :" + myBoost);
                            BoostManager.Instance.TogglePreLevelBoost(myBoost, true);
                            return;
                        }
                    }
                    else if (Constants.Levels.IsGame())
                    {
                        AwardBoost(boost);
                        return;
                    }
                }
                else if (BoostManager.Instance.boostPurchased[boost] > 0)
                {
                    WelrinorLog.Info("Toggle pre level boost :" + myBoost);
                    BoostManager.Instance.TogglePreLevelBoost(myBoost, true);
                    return;
                }
            }

            // A gameplay boost that cannot be used right now gets a toast naming the reason, and
            // nothing is spent. If it can be used and SpendBoost succeeds, its icon flies to the
            // loaded bubble. If SpendBoost returns false, the dialog opens so the player can buy
            // more.
            if (boost.IsGameplayBoost())
            {
                if (!CanAwardBoost(myBoost))
                {
                    WelrinorToast.Instance.Show(GetBlockingReason(myBoost), 2.5f);
                    return;
                }

                if (CanAwardBoost(myBoost) && BoostManager.Instance.SpendBoost(myBoost, "Unknown"))
                {
                    SpawingBubble(myBoost);
                    return;
                }
            }

            // Whatever IsUnlocked(true) returns becomes Show's tutorial flag.
            Show(boost.IsUnlocked(true));
        }
        else if (controller != null && controller.birdStillTrapped)
        {
            // copy paste code
            if (buyBoostItems == null) Awake();

            myBoost = boost;
            this.spawnPos = spawnPos;

            // To handle case where ingame pre level boost is somehow called.
            if (IsGameActive() && boost.IsPreLevelBoost() && !boost.IsNeverlandBoost())
            {
                WelrinorLog.Error("Game is active and buying pre level boost");
                return;
            }
            if (!IsGameActive() && boost.IsGameplayBoost())
            {
                WelrinorLog.Error("Game is not active and buying game level boost");
                return;
            }

            if (boost.IsPreLevelBoost())
            {
                if (boost.IsNeverlandBoost())
                {
                    if (Constants.Levels.IsMap())
                    {
                        if (BoostManager.Instance.boostPurchased[boost] > 0)
                        {
                            WelrinorLog.Info("Toggle neverland level boost :" + myBoost);
                            BoostManager.Instance.TogglePreLevelBoost(myBoost, true);
                            return;
                        }
                    }
                    else if (Constants.Levels.IsGame())
                    {
                        AwardBoost(boost);
                        return;
                    }
                }
                else if (BoostManager.Instance.boostPurchased[boost] > 0)
                {
                    WelrinorLog.Info("Toggle pre level boost :" + myBoost);
                    BoostManager.Instance.TogglePreLevelBoost(myBoost, true);
                    return;
                }
            }

            if (boost.IsGameplayBoost())
            {
                if (!CanAwardBoost(myBoost))
                {
                    WelrinorToast.Instance.Show(GetBlockingReason(myBoost), 2.5f);
                    return;
                }

                if (CanAwardBoost(myBoost) && BoostManager.Instance.SpendBoost(myBoost, "Unknown"))
                {
                    SpawingBubble(myBoost);
                    return;
                }
            }

            Show(boost.IsUnlocked(true));
        }
        else if (!controller.birdStillTrapped)
        {
            return;
        }
    }

    /// <summary>
    /// Undoes Show: hides coins and the tutorial overlay and restores the top panel. Show also
    /// calls it for non-specific boosts.
    /// </summary>
    public void ClosePressed()
    {
        coins.CloseDisable();
        if (gameSceneController != null)
            gameSceneController.ShowTopPanel(true, true);

        TutorialOverlay.Instance.Hide();

        if (buyBoostItems == null) Awake();
        // Touch returns only after the close animation ends, and only if no icon is flying;
        // otherwise the flight's completion turns it back on.
        content.Close(() =>
        {
            // A boost icon still flying turns touch back on itself when it lands.
            if (controller != null && !isBoostFlying)
                controller.IsGameTouchActive = true;
            content.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Takes the count and price from the chosen item. When a gameplay boost is bought and can be
    /// used now, one is spent and flown a frame later, and only then is the pack purchase reported
    /// to analytics. A bought gameplay boost that cannot be used yet is not spent here. Other kinds
    /// re-enter BoostButtonPressed, which toggles a pre-level boost that has a positive purchased
    /// count.
    /// </summary>
    public void BuyBoostPressed(int count, int price)
    {
        if (buyBoostItems == null) Awake();
        if (BoostManager.Instance.BuyBoost(myBoost, count, price))
        {
            if (myBoost.IsGameplayBoost())
            {
                if (CanAwardBoost(myBoost))
                {
                    StartCoroutine(BoostAwardDelay());
                    WelrinorFire.WelrinorFirebaseAnalytics.SendBoostPackPurchased(count);
                }
            }
            else
            {
                BoostButtonPressed(myBoost);
            }
            // The dialog closes after any successful purchase, whichever branch ran above.
            ClosePressed();
        }
        else
        {
            // A failed purchase opens the diamond shop, tagged with the boost as "Boost.<type>".
            WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP, "Boost." + myBoost, WelrinorPivot.None);
        }
    }

    /// <summary>
    /// Resumes one frame after the purchase, by which time ClosePressed has already started the
    /// close, then spends one boost and starts the flight. isBoostFlying then blocks the close
    /// callback from turning touch back on.
    /// </summary>
    IEnumerator BoostAwardDelay()
    {
        yield return null;
        BoostManager.Instance.SpendBoost(myBoost, "Unknown");
        SpawingBubble(myBoost);
    }

    /// <summary>
    /// When saveBoost is set, the boost goes into the player's inventory and, unless that pre-level
    /// boost is already activated, goes through BoostButtonPressed to be used or toggled. Without
    /// saveBoost it is only recorded as a free award.
    /// </summary>
    public void AwardFreeBoost(BoostType boostType, int count, ReasonLabel reasonLabel, bool saveBoost)
    {
        if (saveBoost)
        {
            BoostManager.Instance.AddBoost(boostType, count, true, reasonLabel, true);

            if (!BoostManager.Instance.IsPreLevelBoostActivated(boostType))
            {
                BoostButtonPressed(boostType);
            }
        }
        else
        {
            BoostManager.Instance.AddFreeAwardedBoost(boostType);
        }
    }

    /// <summary>
    /// Gives the localized text for why a gameplay boost is blocked; kinds not listed return an
    /// empty string, so their toast has no text.
    /// </summary>
    string GetBlockingReason(BoostType boost)
    {
        switch (boost)
        {
            case BoostType.Magic:
                return TextStrings.Get(rowIds.ID_BOOST_MAGIC_WASTE);
            case BoostType.Bomb:
                return TextStrings.Get(rowIds.ID_BOOST_BOMB_WASTE);
            case BoostType.Arrow:
                return TextStrings.Get(rowIds.ID_BOOST_ARROW_WASTE);
            case BoostType.PeekUp:
                return TextStrings.Get(rowIds.ID_BOOST_PEEK_WASTE);
            case BoostType.Fireball:
                return TextStrings.Get(rowIds.ID_FIREBALL_WASTE);
            case BoostType.Snake:
                return TextStrings.Get(rowIds.ID_SNAKE_WASTE);
            case BoostType.PlusBalls:
                return TextStrings.Get(rowIds.ID_PLUS_BALLS_WASTE);
            case BoostType.ThreeBubbles:
                return TextStrings.Get(rowIds.ID_BOOST_THREE_BALL_WASTE);
            case BoostType.DoubleScore:
                return TextStrings.Get(rowIds.ID_BOOST_DOUBLE_SCORE_WASTE);
            case BoostType.Splash:
                return TextStrings.Get(rowIds.ID_SPLASH_WASTE);
            default: return string.Empty;
        }
    }

    /// <summary>
    /// False whenever no level is in play. Ball boosts are blocked while a ball of the same kind is
    /// already loaded; for example pressing Bomb with a bomb ball loaded returns false and shows
    /// the bomb toast. The other listed kinds ask the controller or arrow, and unlisted kinds are
    /// allowed.
    /// </summary>
    bool CanAwardBoost(BoostType boost)
    {
        if (!IsGameActive())
        {
            return false;
        }
        switch (boost)
        {
            case BoostType.Magic:
                return !controller.HasLoadedBoostBall((int)BallType.Pip_Magic);
            case BoostType.Bomb:
                return !controller.HasLoadedBoostBall((int)BallType.Pip_Bomb);
            case BoostType.Fireball:
                return !controller.HasLoadedBoostBall((int)BallType.Pip_Fireball);
            case BoostType.Snake:
                return !controller.HasLoadedBoostBall((int)BallType.Pip_Snake);
            case BoostType.Arrow:
                return arrowController.CanIncreaseLength();
            case BoostType.PeekUp:
                return !controller.isPeeking;
            case BoostType.ThreeBubbles:
                return controller.CanAwardBonusWaitingBubble();
            case BoostType.DoubleScore:
                return !controller.HasDoubleScore();
            case BoostType.PlusBalls:
                return !controller.HasPlusBalls();
            case BoostType.Splash:
                return !controller.HasSplash();
            default: return true;
        }
    }

    /// <summary>
    /// Plays a kind's activation effect by instantiating its prefab and destroying it after 2
    /// seconds. A kind with no prefab logs an error and spawns nothing.
    /// </summary>
    public void SpawnPreLevelBoost(BoostType boost)
    {
        GameObject spawnedGameObject = null;
        switch (boost)
        {
            case BoostType.Arrow:
                spawnedGameObject = Instantiate(boostPower_Arrow);
                break;
            case BoostType.ThreeBubbles:
                spawnedGameObject = Instantiate(boostPower_ThreeBubble);
                break;
            case BoostType.DoubleScore:
                spawnedGameObject = Instantiate(boostPower_DoubleScore);
                break;
            case BoostType.PlusBalls:
                spawnedGameObject = Instantiate(boostPower_PlusBalls);
                break;
            case BoostType.Splash:
                spawnedGameObject = Instantiate(boostPower_Splash);
                break;
            case BoostType.Freeze:
                spawnedGameObject = Instantiate(boostPower_Freeze);
                break;
            case BoostType.Parachute:
                spawnedGameObject = Instantiate(boostPower_Parachute);
                break;
            case BoostType.SuperBomb:
                spawnedGameObject = Instantiate(boostPower_SuperBomb);
                break;
            case BoostType.Sheild:
                spawnedGameObject = Instantiate(boostPower_Sheild);
                break;
            case BoostType.DoubleCollectiable:
                spawnedGameObject = Instantiate(boostPower_DoubleCollectiable);
                break;
            default:
                WelrinorLog.Error("Awarding unknown boost: " + boost);
                break;
        }

        if (spawnedGameObject != null)
            Destroy(spawnedGameObject, 2f);
    }

    /// <summary>
    /// The first five kinds act on GameplayController and the last five on NGameplayController;
    /// each plays its effect first and shows a toast only when showToast is set. After the switch,
    /// every call, an unmatched kind included, plays the activation sound and reports the boost to
    /// quests.
    /// </summary>
    public void AwardBoost(BoostType boost, bool showToast = false)
    {
        switch (boost)
        {
            case BoostType.Arrow:
                SpawnPreLevelBoost(boost);
                controller.IsUsingAimBooster = true;
                arrowController.IncreaseArrowLength();
                if (showToast)
                {
                    WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_ARROW_INCREASED), 4f);
                }
                break;
            case BoostType.ThreeBubbles:
                SpawnPreLevelBoost(boost);
                controller.ActivateBonusWaitingBubbleBoost();
                if (showToast)
                {
                    WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_THREE_BUBBLE_AWARDED), 4f);
                }
                break;
            case BoostType.DoubleScore:
                SpawnPreLevelBoost(boost);
                controller.ActivateDoubleScoreBoost();
                if (showToast)
                {
                    WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_DOUBLE_SCORE_DETAILS), 4f);
                }
                break;
            case BoostType.PlusBalls:
                SpawnPreLevelBoost(boost);
                controller.ActivatePlusBallsBoost();
                 if (showToast)
                {
                    WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_PLUS_BALLS_AWARDED, GameplayController.PLUS_BALLS), 4f);
                }
                break;
            case BoostType.Splash:
                SpawnPreLevelBoost(boost);
                controller.ActivateSplashBoost();
                if (showToast)
                {
                    WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_SPLASH), 4f);
                }
                break;
            case BoostType.Freeze:
                SpawnPreLevelBoost(boost);
                NGameplayController.Instance.ActivateBoost(BoostType.Freeze);
                if (showToast)
                {
                    WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_FREEZE_AWARDED), 4f);
                }
                break;
            case BoostType.Parachute:
                SpawnPreLevelBoost(boost);
                NGameplayController.Instance.ActivateBoost(BoostType.Parachute);
                if (showToast)
                {
                    WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_PARACHUTE_AWARDED), 4f);
                }
                break;
            case BoostType.SuperBomb:
                SpawnPreLevelBoost(boost);
                // The flag is set now, but activation and its toast wait 2 seconds, the same time
                // the effect object lives.
                NGameplayController.Instance.IsBoostActive_SuperBomb = true;

                LeanTween.delayedCall(gameObject, 2f, () =>
                {
                    NGameplayController.Instance.ActivateBoost(BoostType.SuperBomb);
                    if (showToast)
                    {
                        WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_SUPER_BOMB_AWARDED), 4f);
                    }
                });
                break;
            case BoostType.Sheild:
                SpawnPreLevelBoost(boost);
                NGameplayController.Instance.ActivateBoost(BoostType.Sheild);
                if (showToast)
                {
                    WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_SHIELD_AWARDED), 4f);
                }
                break;
            case BoostType.DoubleCollectiable:
                SpawnPreLevelBoost(boost);
                NGameplayController.Instance.ActivateBoost(BoostType.DoubleCollectiable);
                if (showToast)
                {
                    WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_DOUBLE_KEYS_AWARDED), 4f);
                }
                break;

            default:
                WelrinorLog.Error("Awarding unknown boost: " + boost);
                break;
        }

        if (myAudio != null)
        {
            myAudio.Play(BaseManager.Instance.sfxBoosts.prelevelActivation);
        }

        WelrinorQuestManager.Instance.BoostUsed(boost);
    }

    /// <summary>
    /// All five checks must pass; a null controller ends the check first, so the other calls never
    /// run on null.
    /// </summary>
    bool IsGameActive()
    {
        return controller != null &&
            controller.gameStarted &&
            controller.allLoadingDone &&
            !controller.gameEnded &&
            controller.HasLoadedBubble();
    }

    /// <summary>
    /// Both branches fly the boost's icon to the loaded bubble and convert it through
    /// ChangeToBoostBubble when the flight ends.
    /// </summary>
    void SpawingBubble(BoostType boost)
    {
        if (Constants.Levels.IsGame())
        {
            SpawnMoveToBubble(WelrinorSingletonSafe<SpriteLoader>.Instance.GetBoostIconSprite(boost), () => ChangeToBoostBubble(boost));
        }
        else
        {
            SpawnMoveToBubble(WelrinorSingletonSafe<SpriteLoader>.Instance.GetBoostIconSprite(boost), () => ChangeToBoostBubble(boost));
        }
    }

    /// <summary>
    /// Reports the use to the level monitor first. Magic, Bomb, Fireball and Snake turn the loaded
    /// bubble into the matching ball type, and PeekUp grants a peek. Sound and quest progress
    /// follow for every kind.
    /// </summary>
    public void ChangeToBoostBubble(BoostType boost)
    {
        WelrinorSingleton<LevelPlayMonitor>.Instance.BoostUsed(boost);
        switch (boost)
        {
            case BoostType.Magic:
                controller.ConvertToBoostBubble((int)BallType.Pip_Magic);
                break;
            case BoostType.Bomb:
                controller.ConvertToBoostBubble((int)BallType.Pip_Bomb);
                break;
            case BoostType.PeekUp:
                controller.AwardPeekUp();
                break;
            case BoostType.Fireball:
                controller.ConvertToBoostBubble((int)BallType.Pip_Fireball);
                break;
            case BoostType.Snake:
                controller.ConvertToBoostBubble((int)BallType.Pip_Snake);
                break;
            default:
                WelrinorLog.Error("Awarding unknown boost: " + boost);
                break;
        }

        if (myAudio != null)
        {
            myAudio.Play(BaseManager.Instance.sfxBoosts.boostActivate);
        }

        WelrinorQuestManager.Instance.BoostUsed(boost);
    }

    /// <summary>
    /// Turns off board touch and the bottom panel and raises isBoostFlying before the icon moves.
    /// SetParent keeps local values, so the icon sits under this dialog, scaled to 1.35.
    /// </summary>
    void SpawnMoveToBubble(Sprite icon, System.Action onComplete)
    {
        WelrinorSingletonScene<GameplayController>.Instance.IsGameTouchActive = false;
        WelrinorSingletonScene<GameSceneController>.Instance.EnableBottomPanel = false;
        isBoostFlying = true;

        var flyingIcon = Instantiate(imgPrefab);
        flyingIcon.transform.SetParent(transform, false);
        flyingIcon.GetComponent<Image>().sprite = icon;
        // Without spawnPos the icon starts from the prefab's local position.
        if (spawnPos != null)
        {
            flyingIcon.transform.position = spawnPos.position;
        }
        flyingIcon.SetActive(true);
        flyingIcon.transform.localScale = new Vector3(1.35f, 1.35f, 1.35f);

        // The target is read once, so the icon flies to where the loaded bubble was when the
        // flight began.
        Vector3 target = controller.GetLoadedBubblePos();

        LeanTween.move(flyingIcon, target, 0.5f)
            .setEase(LeanTweenType.easeInOutExpo)
            .setOnComplete(() =>
            {
                // The boost is applied before the flag clears and touch and panel return, and the
                // icon is then destroyed.
                onComplete();
                isBoostFlying = false;
                WelrinorSingletonScene<GameplayController>.Instance.IsGameTouchActive = true;
                WelrinorSingletonScene<GameSceneController>.Instance.EnableBottomPanel = true;
                Destroy(flyingIcon);
            });
    }
}
