/*
 * Tests for the theme picker on the map, the unlock levels of each kind of item, the region gates
 * and the unlock card. StartOnMap starts from a save at a given level and waits for the map scene
 * plus one more second. Selected themes are checked through BubbleThemeManager and the map icon,
 * and again after a restart. UnlockManager is queried directly at level 45 to pin each boundary.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

public class ThemesTests : World
{
    /// <summary>Starts the game from a save that has reached level and opens the map.</summary>
    private void StartOnMap(int level = 0)
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, level);
        Assert.True(GameHost.Tap("PlayButton"));
        // Waits for the map scene, then one more second for its UI to be ready.
        Assert.True(Host.RunUntil(() => Host.ActiveSceneIndex == Constants.Levels.MAP, 10f));
        Host.Run(1f);
    }

    private static void Tap(params string[] names)
    {
        foreach (string name in names)
        {
            Assert.True(GameHost.Tap(name), name);
        }
    }

    private static string Shown()
    {
        return ThemeUI.Instance.nameText.Get();
    }

    [Fact]
    public void ThemesButtonShowsTheFirstCharacterSelectedAndPagingWraps()
    {
        StartOnMap();
        Tap("ThemesButton");

        Assert.True(ThemeUI.Instance.themePlane.gameObject.activeInHierarchy);
        Assert.Equal("Character 1", Shown());
        Assert.True(ThemeUI.Instance.selectedObj.activeSelf);
        // Paging wraps: Prev from the first character shows the last one, locked, with the unlock
        // text and its price of 300.
        Tap("PrevButton");
        Assert.Equal(TextStrings.Get(Google2u.Localization.rowIds.ID_UNLOCK_TEXT) + "   300", Shown());
        Assert.True(ThemeUI.Instance.lockObj.activeSelf);
        Assert.False(ThemeUI.Instance.selectObj.activeSelf);
        Tap("NextButton");
        Assert.Equal("Character 1", Shown());

        // On the dragon tab, Prev from Random wraps to Boss, locked until level 100, and Next
        // returns to Random, which is selected.
        Tap("DRAGONTab", "PrevButton");
        Assert.Equal("Boss", Shown());
        Assert.Equal("Level 100", ThemeUI.Instance.lockDesc.Get());
        Tap("NextButton");
        Assert.Equal("Random", Shown());
        Assert.True(ThemeUI.Instance.selectedObj.activeSelf);
    }

    [Fact]
    public void SelectedCharacterAndDragonAreSavedAndKeptAtTheNextStart()
    {
        StartOnMap(60);
        Image icon = UnityEngine.Object.FindObjectOfType<CharacterThemeIcon>().GetComponent<Image>();
        int changes = 0;
        // Counts theme changes: each of the three selects must fire once.
        BubbleThemeManager.ThemeChanged += () => changes++;
        Assert.Equal(CharacterTheme.Random, BubbleThemeManager.Instance.charTheme);
        // The character starts at Random, so one Next shows Character 1.
        Tap("ThemesButton", "NextButton");
        Assert.Equal("Character 1", Shown());
        Tap("SelectButton");
        Assert.Equal(CharacterTheme.PlrCharacter_1, BubbleThemeManager.Instance.charTheme);
        Assert.Equal("PlrCharacter_1", icon.sprite.name);
        Tap("NextButton", "SelectButton");
        Assert.Equal("PlrCharacter_2", icon.sprite.name);
        Tap("DRAGONTab", "NextButton", "NextButton", "SelectButton");
        Assert.Equal(EnemyTheme.Minion_Second, BubbleThemeManager.Instance.dragTheme);
        Assert.True(ThemeUI.Instance.selectedObj.activeSelf);
        Assert.Equal(3, changes);

        // After a restart the saved character and dragon are restored.
        Host.Quit();
        StartOnMap();

        Assert.Equal(CharacterTheme.PlrCharacter_2, BubbleThemeManager.Instance.charTheme);
        Assert.Equal(EnemyTheme.Minion_Second, BubbleThemeManager.Instance.dragTheme);
    }

    [Fact]
    public void UnlockLevelsOfEachKindAndTheGates()
    {
        GameHost.Start(SaveDir, null, SystemLanguage.English, 45);
        UnlockManager unlocks = UnlockManager.Instance;

        // At level 45, Character 2 and Creature 3 are unlocked but Character 3, Minion_Second,
        // Splash and Creature 4 are not, and the None values never count as unlocked.
        Assert.Equal(45, unlocks.MaxLevelUnlocked);
        Assert.True(unlocks.IsUnlocked(CharacterTheme.PlrCharacter_2));
        Assert.False(unlocks.IsUnlocked(CharacterTheme.PlrCharacter_3));
        Assert.False(unlocks.IsUnlocked(CharacterTheme.None));
        Assert.True(unlocks.IsUnlocked(EnemyTheme.Minion_First));
        Assert.False(unlocks.IsUnlocked(EnemyTheme.Minion_Second));
        Assert.True(unlocks.IsUnlocked(BoostType.Arrow));
        Assert.False(unlocks.IsUnlocked(BoostType.Splash));
        Assert.True(unlocks.IsUnlocked(RescueBirdTheme.Attacking_Bird_First));
        Assert.False(unlocks.IsUnlocked(RescueBirdTheme.Attacking_Bird_Second));
        Assert.True(unlocks.IsUnlocked(Animals.Bg_Creature_3));
        Assert.False(unlocks.IsUnlocked(Animals.Bg_Creature_4));
        Assert.False(unlocks.IsUnlocked(Animals.None));

        // ToUnlockBoost at level 30 gives Arrow, but with its flag set gives None; Minion_Second
        // belongs to level 50 and Creature 4 to 78.
        Assert.Equal(BoostType.Arrow, unlocks.ToUnlockBoost(30));
        Assert.Equal(BoostType.None, unlocks.ToUnlockBoost(30, true));
        Assert.Equal(CharacterTheme.PlrCharacter_2, unlocks.ToUnlockCharacterTheme(45, true));
        Assert.Equal(EnemyTheme.Minion_Second, unlocks.ToUnlockDragonTheme(50));
        Assert.Equal(Animals.Bg_Creature_4, unlocks.ToUnlockAnimal(78));
        Assert.Equal(RescueBirdTheme.None, unlocks.ToUnlockBabyBirdTheme(45));

        // Level 20 is in region 0 and 21 in region 1; at level 45 gate 2 is the first locked one,
        // and the camera stops at level 60.
        Assert.Equal(0, unlocks.GetMyRegion(20));
        Assert.Equal(1, unlocks.GetMyRegion(21));
        Assert.True(unlocks.IsGateUnlocked(1));
        Assert.False(unlocks.IsGateUnlocked(2));
        Assert.False(unlocks.IsGateUnlocked(-1));
        Assert.Equal(2, unlocks.GetFirstLockedGateRegion());
        Assert.Equal(60, unlocks.GetCamLockLevel());
    }

    [Fact]
    public void HighestLevelIsHeldBetweenOneAndTheLastLevel()
    {
        // A fresh save unlocks level 1, and its camera lock is 20.
        GameHost.Start(SaveDir);
        Assert.Equal(1, UnlockManager.Instance.MaxLevelUnlocked);
        Assert.Equal(20, UnlockManager.Instance.GetCamLockLevel());
        // 6000 is held at the last level, 5000, which also becomes the camera lock.
        LevelPlayerPrefs.SetUnlock(6000);
        Assert.Equal(5000, UnlockManager.Instance.MaxLevelUnlocked);
        Assert.Equal(5000, UnlockManager.Instance.GetCamLockLevel());
    }

    [Fact]
    public void UnlockCardTellsTheLevelOrUnlockedAndHidesItselfWhenAsked()
    {
        StartOnMap();
        UnlockUI card = UnlockUI.Instance;
        Func<bool> shown = () => card.myTweener.gameObject.activeInHierarchy;

        // The card names the unlock level, still shows after 11 seconds, and only the close button
        // hides it.
        card.UnlockBoost(BoostType.Splash, WelrinorPivot.None);
        Assert.Equal("Meet me at level 56", card.descriptionText.Get());
        Host.Run(11f);
        Assert.True(shown());
        Tap("CloseUnlockButton");
        Assert.False(shown());

        // With the last argument true, the card says Unlocked for a theme already reached, and
        // names the unlock level for one not yet reached.
        card.UnlockCharacterTheme(CharacterTheme.PlrCharacter_1, WelrinorPivot.None, true);
        Assert.Equal("Unlocked", card.titleText.Get());
        Assert.Equal("Character 1", card.descriptionText.Get());
        card.UnlockAnimal(Animals.Bg_Creature_4, WelrinorPivot.None, true);
        Assert.Equal("Creature 4", card.titleText.Get());
        Assert.Equal("Meet me at level 78", card.descriptionText.Get());
        // These cards hide themselves: still shown at 9 seconds, gone by 11.
        Host.Run(9f);
        Assert.True(shown());
        Host.Run(2f);
        Assert.False(shown());
    }
}
