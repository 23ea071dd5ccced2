/*
 * Tests of the level map: stars and locks drawn from saved progress, the marker on the highest
 * unlocked level and the auto-scroll to it, the pre-level popup and its play button, the star
 * counter and its dialog, and what follows a won level. GoToMap taps Play on the title. Button,
 * StarsShown and Popup read the map's parts. Several tests stand in for a won level by saving its
 * score and unlock and setting LevelSelectController's static fields before the map loads.
 */
using System.Linq;
using AppConfig_;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

public class MapTests : World
{
    /// <summary>
    /// A score the first test expects the map to show as three stars.
    /// </summary>
    private const int THREE_STARS = 1000000;

    private static void GoToMap()
    {
        Assert.True(GameHost.Tap("PlayButton"));
        Assert.Equal(Constants.Levels.MAP, Host.ActiveSceneIndex);
    }

    private static SelectLevel Button(int level)
    {
        return MapWorldManager.Instance.GetLevelButton(level);
    }

    private static int StarsShown(SelectLevel button)
    {
        // Counts the star objects that are switched on for a level button.
        return button.stars.Count(star => star.activeSelf);
    }

    private static PreLevelPopUp Popup
    {
        get { return LevelSelectController.Instance.preLevelPopup; }
    }

    [Fact]
    public void SecondStartShowsStoredStarsAndTheMarkerOnTheHighestUnlockedLevel()
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, 3);
        LevelPlayerPrefs.SetScore(1, THREE_STARS);
        // Quitting and starting again without a level makes the map read stars and unlocks from
        // the saved prefs.
        Host.Quit();
        GameHost.Start(SaveDir);
        GoToMap();

        Assert.Equal(3, StarsShown(Button(1)));
        Assert.False(Button(3).lockIcon.activeSelf);
        Assert.True(Button(4).lockIcon.activeSelf);
        Assert.Equal(Button(3).transform.position, LevelSelectController.Instance.squirrelIcon.transform.position);
        // The map has loaded the first level past one world.
        Assert.True(MapWorldManager.Instance.IsLevelLoaded(UnlockManager.WORLD_SIZE + 1));

        // An auto-scroll to the marker cut short by hiding the map runs again once it is shown.
        LevelSelectController map = LevelSelectController.Instance;
        TouchScroller scroller = map.GetComponent<TouchScroller>();
        // Scrolls 5000 units away, so that moving to the marker needs an auto-scroll, during which
        // touch scrolling is off.
        scroller.scrollPosition.y += 5000f;
        map.MoveCameraToIndicator();
        Assert.False(TouchScroller.IsEnabled());
        // Hiding and showing the map during the scroll cuts it short. A second move must still
        // finish and turn touch back on within 2 s.
        map.gameObject.SetActive(false);
        map.gameObject.SetActive(true);
        scroller.scrollPosition.y += 5000f;
        map.MoveCameraToIndicator();
        Assert.False(TouchScroller.IsEnabled());
        Host.Run(2f);
        Assert.True(TouchScroller.IsEnabled());
    }

    [Fact]
    public void UnlockedLevelTapOpensItsPopupWhosePlayLoadsTheGameAndALockedTapDoesNothing()
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, 3);
        GoToMap();

        // Level 4 is locked with 3 unlocked. The tap finds the button but opens no popup and does
        // not change the current level.
        Assert.True(GameHost.Tap("Level4"));
        Assert.False(Popup.gameObject.activeSelf);
        Assert.NotEqual(4, GlobalData.GetCurrentLevel());

        Assert.True(GameHost.Tap("Level2"));
        Assert.True(Popup.gameObject.activeSelf);
        Assert.Equal("2", Popup.levelText.text);
        Assert.Equal(2, GlobalData.GetCurrentLevel());

        Assert.True(GameHost.Tap("PlayLevelButton"));
        Assert.True(Host.RunUntil(() => Host.ActiveSceneIndex == Constants.Levels.GAME, 5f));
        Assert.Equal(2, GlobalData.GetCurrentLevel());
    }

    [Fact]
    public void StarsCounterShowsStarsOverTheCapacityOfTheRegionAndFollowsNewStars()
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, 21);
        LevelPlayerPrefs.SetScore(1, THREE_STARS);
        GoToMap();
        TotalStarButton starButton = Object.FindObjectOfType<TotalStarButton>();
        // Three stars from level 1, shown against the region's capacity of 120.
        Assert.Equal("3 / 120", starButton.counter.Get());

        LevelPlayerPrefs.SetScore(21, THREE_STARS);
        // One frame is enough for the counter to pick up level 21's new stars.
        Host.Frame();
        Assert.Equal("6 / 120", starButton.counter.Get());

        Assert.True(GameHost.Tap(starButton.name));
        // The dialog's text writes the count without spaces.
        Assert.Contains("6/120", Object.FindObjectOfType<WelrinorDialogUI>().descriptionTxt.Get());
    }

    [Fact]
    public void NewUnlockMovesTheMarkerFromTheLastVisitThenOpensTheQueuedPopup()
    {
        StartGame();
        // What a won level 1 leaves for the map.
        LevelPlayerPrefs.SetScore(1, THREE_STARS);
        LevelPlayerPrefs.SetUnlock(2);
        LevelSelectController.NewUnlockedLevel = 2;
        LevelSelectController.NeedUpdateMoveSquirrelIcon = true;
        LevelSelectController.ShowPlayDialog(2);
        GoToMap();
        Transform marker = LevelSelectController.Instance.squirrelIcon.transform;

        Assert.False(Popup.gameObject.activeSelf);
        // The marker starts away from level 2, moves there, and the queued popup opens after it
        // arrives.
        Assert.NotEqual(Button(2).transform.position, marker.position);
        Assert.True(Host.RunUntil(() => Popup.gameObject.activeSelf, 5f));
        Assert.Equal(Button(2).transform.position, marker.position);
        Assert.Equal("2", Popup.levelText.text);
        Assert.Equal(2, LevelSelectController.LastVisit);
        // -1 marks the new unlock as handled.
        Assert.Equal(-1, LevelSelectController.NewUnlockedLevel);
    }

    [Fact]
    public void ReachedLevelShowsWhatItOpensInTheUnlockPopupAndALevelOpeningNothingShowsNone()
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, 43);
        GoToMap();
        // Wins level 43 and then level 44. Only the unlock of level 45, after level 44, opens the
        // unlock popup.
        foreach (int level in new[] { 43, 44 })
        {
            Assert.True(GameHost.Tap("Level" + level));
            Assert.True(GameHost.Tap("PlayLevelButton"));
            Assert.True(Host.RunUntil(() => Host.ActiveSceneIndex == Constants.Levels.GAME, 5f));
            // What a won level leaves for the map.
            LevelPlayerPrefs.SetScore(level, THREE_STARS);
            LevelPlayerPrefs.SetUnlock(level + 1);
            LevelSelectController.NewUnlockedLevel = level + 1;
            LevelSelectController.NeedUpdateMoveSquirrelIcon = true;
            GameSceneController.Instance.ShowWinMenu(true);
            Assert.True(GameHost.Tap("WinMapButton"));
            // Waits for the map and for the new unlock to be handled, so the popup's state is
            // final.
            Assert.True(Host.RunUntil(() => Host.ActiveSceneIndex == Constants.Levels.MAP && LevelSelectController.NewUnlockedLevel == -1, 10f));
            Assert.Equal(level == 44, UnlockUI.Instance.myTweener.gameObject.activeInHierarchy);
        }
        Assert.Equal("Unlocked", UnlockUI.Instance.titleText.Get());
        Assert.Equal("Character 2", UnlockUI.Instance.descriptionText.Get());
    }
}
