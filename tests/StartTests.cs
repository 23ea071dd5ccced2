/*
 * Checks that the loader reaches the menu with its loading texts and managers, and how TextStrings
 * chooses its language code. TextStrings picks its code when the component is added, so each
 * language test sets prefs and the device language first.
 */
using System.Linq;
using UnityEngine;
using Welrinor;
using Xunit;
using static Google2u.Localization;

public class StartTests : World
{
    [Fact]
    public void LoaderReachesTheMenuWithItsTextsAndManagers()
    {
        // The output of the start is searched for each of the four loading texts.
        string output = StartGame().ToString();

        foreach (var id in new[] { rowIds.ID_LOADING_TEXT1, rowIds.ID_LOADING_TEXT2, rowIds.ID_LOADING_TEXT3, rowIds.ID_LOADING_TEXT4 })
        {
            Assert.Contains(TextStrings.Get(id), output);
        }
        // The loader is gone once the menu is reached.
        Assert.Null(Object.FindObjectOfType<Loader>());
        HomeCanvas home = Object.FindObjectOfType<HomeCanvas>();
        Assert.NotNull(home);
        Assert.True(home.gameObject.activeInHierarchy);
        Assert.Equal(Constants.Levels.MENU, Host.ActiveSceneIndex);
        Assert.True(ItemManager.HasInstance && BoostManager.HasInstance && UnlockManager.HasInstance && WelrinorQuestManager.HasInstance);
        // A fresh save starts with level 1 unlocked.
        Assert.Equal(1, LevelPlayerPrefs.GetMaxUnlockedLevel());
    }
}

public class LanguageTests : World
{
    private static TextStrings StartTextStrings()
    {
        // The code is chosen when the component is added, so the test's settings must already be
        // in place.
        return new GameObject("TextStrings").AddComponent<TextStrings>();
    }

    [Fact]
    public void SavedCodeWins()
    {
        // A saved code beats the device language.
        PlayerPrefs.SetString("LanguageCode", "FR");
        Host.SystemLanguage = SystemLanguage.German;
        Assert.Equal("FR", StartTextStrings().LanguageCode);
    }

    [Fact]
    public void DeviceLanguageIsMappedAndSaved()
    {
        Host.SystemLanguage = SystemLanguage.Japanese;
        // The device language is mapped to its code and saved for the next start.
        Assert.Equal("JA", StartTextStrings().LanguageCode);
        Assert.Equal("JA", PlayerPrefs.GetString("LanguageCode", ""));
    }

    [Fact]
    public void UnsupportedLanguageFallsBackToEnglish()
    {
        Host.SystemLanguage = SystemLanguage.Icelandic;
        // A language with no mapping falls back to EN.
        Assert.Equal("EN", StartTextStrings().LanguageCode);
    }
}
