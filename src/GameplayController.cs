using System.Collections;
using UnityEngine;
using Welrinor;

/// <summary>
/// The running level as the rest of the game sees it. The bubble shooting, board and physics are
/// not part of this code base: this class keeps the state they drive (started, ended, remaining
/// balls, the loaded bubble, touch, boost flags) and does what the HUD, the boosts and the
/// continue offer ask of it.
/// </summary>
public class GameplayController : WelrinorSingletonScene<GameplayController>
{
    /// <summary>
    /// Balls added by the PlusBalls boost.
    /// </summary>
    public const int PLUS_BALLS = 5;
    /// <summary>
    /// Seconds the PeekUp boost shows the upper board.
    /// </summary>
    public const float PEEK_TIME = 3f;

    public ArrowController _shootArrow;
    public BubbleBoard _bubbleBoard;
    /// <summary>
    /// Where the loaded bubble waits to be shot.
    /// </summary>
    public Transform loadedBubblePlace;

    public bool gameStarted;
    public bool allLoadingDone;
    public bool gameEnded;
    public bool birdStillTrapped = true;
    public bool canPlayNextLevel;
    public bool isPeeking;
    public bool isBossDeathAnimationStart;
    public int remainBubbleShoot;

    private bool hasDoubleScore;
    private bool hasPlusBalls;
    private bool hasSplash;
    private bool hasBonusWaitingBubble;
    private GlobalData.LevelConfigData config;
    private int ballsGiven;

    public LoadedBubble _loadedBubble { get; private set; }
    public bool IsGameTouchActive { get; set; }
    public bool IsUsingAimBooster { get; set; }

    /// <summary>
    /// Neverland levels are endless; all others are normal levels.
    /// </summary>
    public GameType GameType
    {
        get { return GlobalData.IsNeverlandLevel() ? GameType.Infinte : GameType.Normal; }
    }

    /// <summary>
    /// The level starts with the balls of its configuration, plus or minus those the difficulty
    /// profile gives, and a bubble loaded; play and the HUD begin a frame later, once the scene has
    /// started.
    /// </summary>
    private IEnumerator Start()
    {
        // Neverland levels have no configuration entry: they start without a ball count.
        remainBubbleShoot = GlobalData.LevelConfigDataMap.TryGetValue(GlobalData.GetCurrentLevel(), out config) ? config.Balls : 0;
        WelrinorDifficultyProfiling.Instance.Initialize();
        if (config != null)
        {
            remainBubbleShoot += WelrinorDifficultyProfiling.Instance.GetProfilingBalls(config.AverageBalls);
        }
        ballsGiven = remainBubbleShoot;
        LoadBubble();
        yield return null;
        allLoadingDone = true;
        gameStarted = true;
        IsGameTouchActive = true;
        GameSceneController.Instance.ManageHud(true, true, true);
        WelrinorSingletonScene<GameplayAnimReporter>.Instance.GameStarting();
        WelrinorSingleton<BoostManager>.Instance.MarkPreLevelBoostUsed();
        WelrinorSingleton<BoostManager>.Instance.LevelStarted(0.25f, GameType == GameType.Normal);
        if (WelrinorSingletonSafe<BgMusicManager>.HasInstance)
        {
            WelrinorSingletonSafe<BgMusicManager>.Instance.PlayGameClip(WelrinorSingleton<ResourceLoader>.Instance.GetAudio("InGame_1"));
        }
    }

    public void OnGamePause(bool paused)
    {
        Time.timeScale = paused ? 0f : 1f;
        IsGameTouchActive = !paused;
        GameSceneController.Instance.PauseMenu.SetActive(paused);
    }

    /// <summary>
    /// Adds balls to the remaining count; with loadBubble an empty shooter is loaded at once, as
    /// after a continue.
    /// </summary>
    public void AddMoreBall(int count, bool loadBubble)
    {
        remainBubbleShoot += count;
        ballsGiven += count;
        if (loadBubble)
        {
            LoadBubble();
        }
    }

    /// <summary>
    /// Resumes the level after a continue: the offer closes and play goes on.
    /// </summary>
    public void GameContinued()
    {
        gameEnded = false;
        IsGameTouchActive = true;
        LoadBubble();
        GameSceneController.Instance.ShowContinueMenu(false);
        WelrinorSingletonScene<GameplayAnimReporter>.Instance.Continue();
    }

    /// <summary>
    /// Ends the level as lost once the continue offer was declined or ran out.
    /// </summary>
    public void GameOverAfterContinue()
    {
        gameEnded = true;
        canPlayNextLevel = false;
        IsGameTouchActive = false;
        _loadedBubble = null;
        LevelEnded();
        WelrinorSingletonScene<GameplayAnimReporter>.Instance.GameOver();
        GameSceneController.Instance.ShowLoseMenu(true);
    }

    /// <summary>
    /// The balls used in the level, won or lost, go to the difficulty profile.
    /// </summary>
    public void LevelEnded()
    {
        if (config != null)
        {
            WelrinorDifficultyProfiling.Instance.AddCurrentLevelSkill(config.AverageBalls, ballsGiven - remainBubbleShoot);
        }
    }

    public bool HasLoadedBubble()
    {
        return _loadedBubble != null;
    }

    public bool HasLoadedBoostBall(int ballType)
    {
        return _loadedBubble != null && _loadedBubble.ballType == ballType;
    }

    public void ConvertToBoostBubble(int ballType)
    {
        _loadedBubble.ballType = ballType;
    }

    public Vector3 GetLoadedBubblePos()
    {
        return _loadedBubble.holder.position;
    }

    public bool CanLoadBoostBubble()
    {
        return gameStarted && allLoadingDone && !gameEnded && IsGameTouchActive && HasLoadedBubble();
    }

    /// <summary>
    /// The character takes the loaded bubble into its hand (holder) to turn it into a boost bubble.
    /// </summary>
    public void SetBoostBubble(Transform holder, int renderingOrder)
    {
        _loadedBubble.holder = holder;
        _loadedBubble.UpdateRenderingOrder(renderingOrder);
    }

    /// <summary>
    /// The boost bubble is back in the shooter.
    /// </summary>
    public void BoostBubbleLoaded()
    {
        _loadedBubble.holder = loadedBubblePlace;
    }

    public void AwardPeekUp()
    {
        isPeeking = true;
        Invoke("EndPeek", PEEK_TIME);
    }

    private void EndPeek()
    {
        isPeeking = false;
    }

    public void ActivateDoubleScoreBoost()
    {
        hasDoubleScore = true;
    }

    public bool HasDoubleScore()
    {
        return hasDoubleScore;
    }

    public void ActivatePlusBallsBoost()
    {
        hasPlusBalls = true;
        AddMoreBall(PLUS_BALLS, false);
    }

    public bool HasPlusBalls()
    {
        return hasPlusBalls;
    }

    /// <summary>
    /// The balls are added at once, so the power is complete as soon as it is active.
    /// </summary>
    public bool IsPlusBubblePowerComplete()
    {
        return hasPlusBalls;
    }

    public void ActivateSplashBoost()
    {
        hasSplash = true;
    }

    public bool HasSplash()
    {
        return hasSplash;
    }

    public bool IsSplashPowerComplete()
    {
        return hasSplash;
    }

    /// <summary>
    /// ThreeBubbles: a third bubble waits in line behind the loaded one.
    /// </summary>
    public void ActivateBonusWaitingBubbleBoost()
    {
        hasBonusWaitingBubble = true;
    }

    public bool CanAwardBonusWaitingBubble()
    {
        return !hasBonusWaitingBubble;
    }

    private void LoadBubble()
    {
        if (_loadedBubble == null && remainBubbleShoot > 0)
        {
            _loadedBubble = new LoadedBubble(loadedBubblePlace);
        }
    }

    /// <summary>
    /// The bubble waiting in the shooter: a plain colour bubble or a boost ball (BallType value).
    /// </summary>
    public class LoadedBubble
    {
        public const int PLAIN = -1;

        public int ballType = PLAIN;
        public Transform holder;
        public int renderingOrder;

        public LoadedBubble(Transform holder)
        {
            this.holder = holder;
        }

        public void UpdateRenderingOrder(int order)
        {
            renderingOrder = order;
        }
    }

    /// <summary>
    /// The board's object; the bubbles on it are its children.
    /// </summary>
    public class BubbleBoard : MonoBehaviour
    {
        /// <summary>
        /// The y of the lowest bubble, or the board's own y while it holds none.
        /// </summary>
        public float GetLowestY()
        {
            float lowest = transform.childCount > 0 ? float.MaxValue : transform.position.y;
            for (int i = 0; i < transform.childCount; i++)
            {
                lowest = Mathf.Min(lowest, transform.GetChild(i).position.y);
            }
            return lowest;
        }
    }
}
