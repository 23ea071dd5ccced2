/*
 * Tests of the in-level screen: the HUD, pause, the quit and restart dialogs with their life cost,
 * the continue offer paid in gems or by rewarded video, the lose menu, and the win menu's next
 * level. EnterLevel starts a game and taps through the map. Play waits a second for the game
 * scene, then caches its scene and gameplay controllers; tests re-read these after a reload.
 * EndOfBalls imitates running out of balls so that the continue menu opens.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

public class GameSceneTests : World
{
    private GameSceneController scene;
    private GameplayController game;

    public GameSceneTests()
    {
        // A new process starts with the ad plugin's events empty; the handlers of earlier worlds' scenes are gone.
        foreach (FieldInfo field in typeof(GoogleMobileAd).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
        {
            if (field.FieldType == typeof(System.Action))
            {
                // A no-op delegate rather than null, so the event can still be invoked with no
                // handler attached.
                field.SetValue(null, (System.Action)delegate { });
            }
        }
    }

    /// <summary>Starts the game (a saved game at unlocked, if given) and enters the level from the map.</summary>
    private void EnterLevel(int level = 1, int unlocked = 0)
    {
        // unlocked defaults to 0, so level 1 is the only one that needs no earlier progress.
        GameHost.Start(SaveDir, null, SystemLanguage.English, unlocked);
        Assert.True(GameHost.Tap("PlayButton"));
        Play(level);
    }

    private void Play(int level)
    {
        Assert.True(GameHost.Tap("Level" + level));
        Assert.True(GameHost.Tap("PlayLevelButton"));
        // One second lets the game scene load before its index is checked and its singletons are
        // read.
        Host.Run(1f);
        Assert.Equal(Constants.Levels.GAME, Host.ActiveSceneIndex);
        scene = GameSceneController.Instance;
        game = GameplayController.Instance;
    }

    /// <summary>The game's end of balls, as the bubble-shooting reports it.</summary>
    private ContinueUI EndOfBalls()
    {
        // Zero balls and gameEnded are set before the menu opens, as after a real last shot. Half
        // a second lets the menu show.
        game.remainBubbleShoot = 0;
        game.gameEnded = true;
        scene.ShowContinueMenu(true);
        Host.Run(0.5f);
        return scene.ContinueMenu.GetComponent<ContinueUI>();
    }

    private static string Text(string name)
    {
        // GameObject.Find sees only active objects, so a missing or hidden name ends in a
        // NullReferenceException. Active returns false instead.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    private static bool Active(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    [Fact]
    public void HudShowsAndPauseResumes()
    {
        EnterLevel();
        Assert.True(game.gameStarted && game.IsGameTouchActive);
        Assert.True(Active("QuitButton") && Active("PauseButton"));
        Assert.Equal("5/5", Text("Lives"));
        Assert.False(Active("NeverlandTasks"));

        // Pause stops time and disables touch and the settings button. Resume restores time scale
        // 1 and touch.
        Assert.True(GameHost.Tap("PauseButton"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(scene.PauseMenu.activeSelf);
        Assert.False(scene.settingButton.interactable);
        Assert.False(game.IsGameTouchActive);

        Assert.True(GameHost.Tap("ResumeButton"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(scene.PauseMenu.activeSelf);
        Assert.True(game.IsGameTouchActive);
    }

    [Fact]
    public void QuitAsksAndItsYesOrCountdownGoesToTheMap()
    {
        EnterLevel();
        Assert.True(GameHost.Tap("QuitButton"));
        Assert.True(GameHost.Tap("No"));
        Assert.Equal(Constants.Levels.GAME, Host.ActiveSceneIndex);
        // Answering No closes the exit dialog and keeps the level.
        Assert.Null(Object.FindObjectOfType<WelrinorExitDialogUI>());

        Assert.True(GameHost.Tap("QuitButton"));
        Assert.True(GameHost.Tap("Yes"));
        Host.Run(1f);
        Assert.Equal(Constants.Levels.MAP, Host.ActiveSceneIndex);

        Play(1);
        Assert.True(GameHost.Tap("QuitButton"));
        // With the dialog left unanswered, its countdown leads to the map within 9 s, and no life
        // is spent.
        Host.Run(9f);
        Assert.Equal(Constants.Levels.MAP, Host.ActiveSceneIndex);
        Assert.Equal(5, ItemManager.Lifes);
    }

    [Fact]
    public void RestartSpendsALifeOrOpensTheLifeShop()
    {
        EnterLevel();
        Assert.True(GameHost.Tap("RestartButton"));
        Assert.True(GameHost.Tap("No"));
        Assert.Equal(5, ItemManager.Lifes);

        Assert.True(GameHost.Tap("RestartButton"));
        Assert.True(GameHost.Tap("Yes"));
        Host.Run(1f);
        Assert.NotSame(scene, GameSceneController.Instance);
        Assert.Equal(Constants.Levels.GAME, Host.ActiveSceneIndex);
        // Restarting reloads the scene, which is why the instance changes, and costs one life: 5/5
        // becomes 4/5.
        Assert.Equal("4/5", Text("Lives"));

        // The life shop as the lives part of the game holds it.
        GameObject shop = new GameObject("LifeShop");
        shop.AddComponent<PlaneTweener>();
        PopupCanvas.Instance.lifeShop = shop.AddComponent<BuyLifeUI>();
        shop.SetActive(false);
        scene = GameSceneController.Instance;
        // Spends the last 4 lives. A restart at 0 then opens the life shop and keeps the same
        // scene.
        ItemManager.Instance.SpendLife(4);
        Assert.True(GameHost.Tap("RestartButton"));
        Assert.True(GameHost.Tap("Yes"));
        Host.Run(1f);
        Assert.Same(scene, GameSceneController.Instance);
        Assert.True(shop.activeSelf);
        Assert.Equal(0, ItemManager.Lifes);
    }

    [Fact]
    public void InfiniteLifeRestartsAndQuitsWithoutAsking()
    {
        // An infinite-life end one hour ahead, saved as UTC ticks before the game starts, so
        // restart and quit skip the dialog.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetLong("ItemManager.infiniteLifeEnd", System.DateTime.UtcNow.AddHours(1).Ticks);
        EnterLevel();
        Assert.True(GameHost.Tap("RestartButton"));
        Assert.Null(Object.FindObjectOfType<WelrinorExitDialogUI>());
        Host.Run(1f);
        Assert.NotSame(scene, GameSceneController.Instance);

        Assert.True(GameHost.Tap("QuitButton"));
        Host.Run(1f);
        Assert.Equal(Constants.Levels.MAP, Host.ActiveSceneIndex);
    }

    [Fact]
    public void ContinueChargesTheSteppedPriceAndAddsBalls()
    {
        EnterLevel();
        ContinueUI offer = EndOfBalls();
        Assert.True(scene.ContinueMenu.activeSelf);
        Assert.False(game.IsGameTouchActive);
        // The first continue costs 10 gems and raises the ball count from 0 to 9.
        Assert.Equal("10", offer.costText.Get());
        Assert.True(GameHost.Tap("ContinueButton"));
        Assert.Equal(ItemManager.START_GEMS - 10, ItemManager.Gems);
        Assert.Equal(9, game.remainBubbleShoot);
        Assert.False(game.gameEnded);
        Assert.False(scene.ContinueMenu.activeSelf);
        Assert.True(game.IsGameTouchActive);

        EndOfBalls();
        Assert.Equal("15", offer.costText.Get());
        Assert.True(GameHost.Tap("ContinueButton"));
        // The second continue costs 15, so 10 + 15 = 25 gems are gone.
        Assert.Equal(ItemManager.START_GEMS - 25, ItemManager.Gems);

        // A new level starts over at its own step: above level 100 one step up.
        GlobalData.SetCurrentLevel(101);
        // LevelStarted resets the price step. At level 101 the first price is already 15.
        offer.LevelStarted();
        EndOfBalls();
        Assert.Equal("15", offer.costText.Get());
    }

    [Fact]
    public void ContinueShortOfGemsOpensTheDiamondShopAndHoldsTheTimer()
    {
        EnterLevel();
        // Leaves 5 gems, short of the 10 the continue costs.
        ItemManager.Instance.TrySpendGems(ItemManager.START_GEMS - 5, "test");
        EndOfBalls();
        Assert.True(GameHost.Tap("ContinueButton"));
        Assert.True(ShopUI.Instance.gameObject.activeInHierarchy);
        Assert.Equal("Continue", ShopUI.Instance.ShopSource);
        Assert.Equal(5, ItemManager.Gems);
        // Even after the continue time runs out, the lose menu stays hidden while the shop is
        // open.
        Host.Run(ContinueUI.CONTINUE_TIME + 1f);
        Assert.False(scene.LoseMenu.activeSelf);
        Assert.True(scene.ContinueMenu.activeSelf);
    }

    [Fact]
    public void ContinueByVideoOncePerLevel()
    {
        // Both the level and the unlock are set at the video-button level, so the video button is
        // offered.
        EnterLevel(UnlockManager.REWARDED_VIDEO_BUTTON_LEVEL, UnlockManager.REWARDED_VIDEO_BUTTON_LEVEL);
        EndOfBalls();
        int shown = GoogleMobileAd.RewardedVideosShown;
        Assert.True(GameHost.Tap("VideoButton"));
        Assert.Equal(shown + 1, GoogleMobileAd.RewardedVideosShown);
        // A video continue adds 3 to 5 balls and spends no gems.
        Assert.InRange(game.remainBubbleShoot, 3, 5);
        Assert.False(game.gameEnded);
        Assert.False(scene.ContinueMenu.activeSelf);
        Assert.Equal(ItemManager.START_GEMS, ItemManager.Gems);

        EndOfBalls();
        // At the second end of balls in the same level, the video button is gone.
        Assert.False(Active("VideoButton"));
    }

    [Fact]
    public void DecliningOrTimingOutEndsTheGame()
    {
        EnterLevel();
        EndOfBalls();
        Assert.True(GameHost.Tap("NoThanksButton"));
        Assert.True(game.gameEnded);
        Assert.False(scene.ContinueMenu.activeSelf);
        Assert.True(scene.LoseMenu.activeSelf);

        // Retry reloads the level and costs a life, so the controllers are fetched again.
        Assert.True(GameHost.Tap("RetryButton"));
        Host.Run(1f);
        Assert.Equal(4, ItemManager.Lifes);
        scene = GameSceneController.Instance;
        game = GameplayController.Instance;
        EndOfBalls();
        // Letting the continue time run out ends the game as a decline does.
        Host.Run(ContinueUI.CONTINUE_TIME);
        Assert.True(game.gameEnded);
        Assert.True(scene.LoseMenu.activeSelf);
        Assert.Equal(ItemManager.START_GEMS, ItemManager.Gems);
    }

    [Fact]
    public void WinsNextLevelLoadsTheNextLevel()
    {
        EnterLevel();
        // The won level unlocks the next, as the game does.
        LevelPlayerPrefs.SetUnlock(2);
        // Without this flag set, the win menu's next-level button is not expected to work.
        game.canPlayNextLevel = true;
        scene.ShowWinMenu(true);
        Assert.True(GameHost.Tap("NextLevelButton"));
        Host.Run(1f);
        Assert.Equal(Constants.Levels.GAME, Host.ActiveSceneIndex);
        Assert.NotSame(scene, GameSceneController.Instance);
        Assert.Equal(2, GlobalData.GetCurrentLevel());
    }
}
