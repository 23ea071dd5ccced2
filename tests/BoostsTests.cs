/*
 * Tests the boost system through its buttons, the buy panel and BoostManager. The helpers start a
 * save with a set number of unlocked levels (OpenLevel, EnterLevel), read a boost's button, count,
 * selection mark and pack cost by object name, and return the visible toast text. The gem totals
 * show the save starts with 100 gems: a 70-gem pack leaves 30 and the free tutorial pack leaves
 * 100. Boost counts live in BoostManager and are checked again after a restart.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;
using Object = UnityEngine.Object;

public class BoostsTests : World
{
    private static BoostManager Boosts
    {
        get { return BoostManager.Instance; }
    }

    private static GameplayController Game
    {
        get { return GameplayController.Instance; }
    }

    private static bool PanelOpen
    {
        // Reads the first BoostDialogUI found; the buy panel counts as open when its content
        // object is active.
        get { return Object.FindObjectOfType<BoostDialogUI>().content.gameObject.activeSelf; }
    }

    /// <summary>Starts a saved game that has reached unlocked and opens the pre-level popup of level.</summary>
    private void OpenLevel(int unlocked, int level)
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, unlocked);
        Assert.True(GameHost.Tap("PlayButton"));
        Assert.True(GameHost.Tap("Level" + level));
    }

    private void EnterLevel(int unlocked, int level = 1)
    {
        OpenLevel(unlocked, level);
        Assert.True(GameHost.Tap("PlayLevelButton"));
        // One simulated second lets the game scene load; the assert then fails early if a later
        // tap did not actually start the level.
        Host.Run(1f);
        Assert.Equal(Constants.Levels.GAME, Host.ActiveSceneIndex);
    }

    private static Transform Button(BoostType boost)
    {
        // Boost buttons are named after the enum value plus "Boost", for example BombBoost.
        return GameObject.Find(boost + "Boost").transform;
    }

    private static string Count(BoostType boost)
    {
        return Button(boost).Find("Counter/Count").GetComponent<Text>().text;
    }

    private static bool Selected(BoostType boost)
    {
        return Button(boost).Find("Selected").gameObject.activeSelf;
    }

    private static string Cost(int pack)
    {
        return GameObject.Find("BuyBoost" + pack).transform.Find("Cost").GetComponent<TextMeshProUGUI>().text;
    }

    private static string Toast()
    {
        // Returns null while no toast is visible, so asserting on the text also checks that a
        // toast is showing.
        return WelrinorToast.Instance.IsVisible ? WelrinorToast.Instance.message.Get() : null;
    }

    [Fact]
    public void ABoostWithNoneLeftOpensTheBuyPanel_APackIsBoughtAndOneUsed_TooFewGemsOpenTheDiamondShop()
    {
        EnterLevel(10);
        Assert.True(GameHost.Tap("BombBoost"));
        Assert.True(PanelOpen);
        // The open panel is expected to switch off game touch until it closes.
        Assert.False(Game.IsGameTouchActive);
        // 5% off 175 is 166.25 and 10% off 350 is 315, rounded down to 5.
        Assert.Equal(new[] { "70", "165", "315" }, new[] { 2, 5, 10 }.Select(Cost));

        Assert.True(GameHost.Tap("BuyBoost2"));
        Host.Run(1f);
        // Pack 2 costs 70, so 100 gems become 30. The count shows 1, not 2, because one bomb is
        // used at once on the loaded bubble.
        Assert.Equal(30, ItemManager.Gems);
        Assert.Equal(1, Boosts.GetBoostCount(BoostType.Bomb));
        Assert.Equal("1", Count(BoostType.Bomb));
        Assert.True(Game.HasLoadedBoostBall((int)BallType.Pip_Bomb));
        Assert.False(PanelOpen);
        Assert.True(Game.IsGameTouchActive);

        Assert.True(GameHost.Tap("MagicBoost"));
        Assert.True(GameHost.Tap("BuyBoost2"));
        // Pack 2 costs 70 but only 30 gems remain, so the diamond shop opens with the boost as its
        // source, and neither gems nor count change.
        Assert.True(ShopUI.Instance.gameObject.activeInHierarchy);
        Assert.Equal("Boost.Magic", ShopUI.Instance.ShopSource);
        Assert.Equal(30, ItemManager.Gems);
        Assert.Equal(0, Boosts.GetBoostCount(BoostType.Magic));
    }

    [Fact]
    public void OnlyTheTutorialPackOnTheLevelThatUnlocksTheBoostIsFree()
    {
        EnterLevel(7, 7);
        Assert.True(GameHost.Tap("BombBoost"));
        // Level 7 is the level that unlocks the bomb. There the two-pack is free and the tutorial
        // hand points at it.
        Assert.Equal("Free", Cost(2));
        Assert.True(TutorialOverlay.Instance.hand.activeSelf);
        // While the tutorial is showing, tapping any other pack buys nothing.
        Assert.True(GameHost.Tap("BuyBoost5"));
        Assert.Equal(0, Boosts.GetBoostCount(BoostType.Bomb));

        Assert.True(GameHost.Tap("BuyBoost2"));
        Host.Run(1f);
        Assert.Equal(100, ItemManager.Gems);
        Assert.Equal(1, Boosts.GetBoostCount(BoostType.Bomb));
        Assert.False(TutorialOverlay.Instance.hand.activeSelf);

        // Anywhere else a price of 0 is charged at the list price.
        Assert.True(Boosts.BuyBoost(BoostType.Magic, 2, 0));
        Assert.Equal(30, ItemManager.Gems);
    }

    [Fact]
    public void AnOwnedPreLevelBoostTogglesOnThePopupAndIsAwardedAndSpentWhenTheLevelStarts()
    {
        OpenLevel(31, 31);
        Assert.True(GameHost.Tap("ArrowBoost"));
        Assert.True(PanelOpen);
        Assert.True(GameHost.Tap("BuyBoost2"));
        Assert.Equal(30, ItemManager.Gems);
        Assert.False(PanelOpen);
        // Buying on the pre-level popup keeps both boosts and marks the boost as selected, instead
        // of using one.
        Assert.True(Selected(BoostType.Arrow));

        Assert.True(GameHost.Tap("ArrowBoost"));
        Assert.False(Selected(BoostType.Arrow));
        Assert.Equal("2", Count(BoostType.Arrow));
        Assert.True(GameHost.Tap("ArrowBoost"));
        Assert.True(Selected(BoostType.Arrow));

        // The award's last change is told once the choice is cleared.
        bool toldSelected = true;
        BoostManager.BoostChanged += () => toldSelected = Boosts.IsAnyPreLevelBoostActivated();
        Assert.True(GameHost.Tap("PlayLevelButton"));
        Host.Run(2f);
        // Starting the level spends one of the two arrows and applies it: the arrow's lengthSteps
        // becomes 1.
        Assert.Equal(1, Boosts.GetBoostCount(BoostType.Arrow));
        Assert.Equal(1, Game._shootArrow.lengthSteps);
        Assert.False(Boosts.IsAnyPreLevelBoostActivated());
        Assert.False(toldSelected);
        Assert.True(Game.IsGameTouchActive);

        // A Neverland level's start does the same, and there the gameplay boosts not chosen are locked.
        Boosts.TogglePreLevelBoost(BoostType.Freeze, true);
        Boosts.LevelStarted(0.25f, false);
        Host.Run(1f);
        // Whatever the Freeze toggle reported, the last notice after LevelStarted must again see
        // no boost chosen.
        Assert.False(toldSelected);
        GlobalData.SetCurrentLevel(100000);
        GameSceneController.Instance.CheckForNeverlandBoost();
        // With the current level set to 100000, the check locks the Bomb button because Bomb was
        // not chosen.
        Assert.True(Button(BoostType.Bomb).GetComponent<BoostButton>().forcedLockBoost);
    }

    [Fact]
    public void AnOwnedGameplayBoostIsUsedOnTheLoadedBubble_NotWhileOneIsLoaded_ALockedOneOnlySaysSo()
    {
        EnterLevel(10);
        Boosts.AddBoost(BoostType.Magic, 2);
        Assert.True(GameHost.Tap("MagicBoost"));
        Host.Run(1f);
        // An owned boost is used straight away: the count drops from 2 to 1 and a magic bubble is
        // loaded without opening the panel.
        Assert.Equal("1", Count(BoostType.Magic));
        Assert.True(Game.HasLoadedBoostBall((int)BallType.Pip_Magic));
        Assert.False(PanelOpen);

        Assert.True(GameHost.Tap("MagicBoost"));
        // A second tap while the magic bubble is loaded spends nothing and only shows a toast.
        Assert.Equal(1, Boosts.GetBoostCount(BoostType.Magic));
        Assert.Equal("A magic bubble is already loaded.", Toast());

        Host.Run(3f);
        Assert.True(GameHost.Tap("FireballBoost"));
        // Fireball is still locked with 10 levels unlocked, so tapping it shows a toast and does
        // not open the buy panel.
        Assert.Equal("Play more levels to unlock this boost!", Toast());
        Assert.False(PanelOpen);
    }

    [Fact]
    public void CountsSurviveARestart()
    {
        StartGame();
        Boosts.AddBoost(BoostType.Bomb, 3);
        // The fresh save holds no bombs, one Freeze and one Parachute. Adding 3 bombs gives 3, and
        // spending the only Freeze, which returns true, leaves 0.
        Assert.True(Boosts.SpendBoost(BoostType.Freeze));
        Host.Quit();

        StartGame();
        Assert.Equal(3, Boosts.GetBoostCount(BoostType.Bomb));
        Assert.Equal(0, Boosts.GetBoostCount(BoostType.Freeze));
        Assert.Equal(1, Boosts.GetBoostCount(BoostType.Parachute));
    }
}
