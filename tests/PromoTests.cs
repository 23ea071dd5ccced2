/*
 * Tests for the cross-promotion button, the rate-me button, the app version CSV, the merging of
 * the cloud high score and the reporting of achievements, run on the World base's Host and
 * GameHost. The promo button is found by scanning every live object for an AppPromoAdButton, so a
 * test reaches the map first and then waits for it. Version tests write a CSV under SaveDir, point
 * WebCacher.ServerRoot at that folder as a file URI, call Initialize, and run half a second before
 * reading the flags. The 12-hour refetch gate is an event of the event manager under VersionEvent,
 * which tests read and register directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Welrinor;
using Xunit;

public class PromoTests : World
{
    /// <summary>
    /// Event key under which the last version fetch is recorded; its remaining time is read, and
    /// registering it with the current time lets the next read fetch again, as the last step of the
    /// 12-hour test expects.
    /// </summary>
    private const string VersionEvent = "AppVersionReader.EVENT_LOAD_APPVERSION_CSV";
    /// <summary>
    /// Prepended to every served CSV, so the rows a test passes always follow this header line.
    /// </summary>
    private const string CsvHeader = "GameId,Platform,MinimumVersion,LatestVersion\n";

    private static AppPromoAdButton PromoButton()
    {
        // Objects without the component give null, which FirstOrDefault skips, so this is null
        // until a scene holding the button is loaded.
        return Host.AllObjects().Select(go => go.GetComponent<AppPromoAdButton>()).FirstOrDefault(b => b != null);
    }

    private static void GoToMap()
    {
        Assert.True(GameHost.Tap("PlayButton"));
        // Waits up to 5 simulated seconds for the map to create the button and fails the test
        // otherwise.
        Assert.True(Host.RunUntil(() => PromoButton() != null, 5f));
    }

    /// <summary>Serves the version CSV from a folder of the test's own, as the studio's server would.</summary>
    private void ServeVersionCsv(string rows)
    {
        // Calling this again overwrites the same file, which the 12-hour test uses to change what
        // the server holds between reads.
        string server = Path.Combine(SaveDir, "server");
        Directory.CreateDirectory(Path.Combine(server, "global"));
        File.WriteAllText(Path.Combine(server, "global", "appversion.csv"), CsvHeader + rows);
        // AbsoluteUri turns the folder path into a file URI, and the reader looks for the CSV
        // under its global subfolder.
        WebCacher.ServerRoot = new Uri(server).AbsoluteUri;
    }

    private static void ReadVersion()
    {
        // Initialize only starts the fetch; the half second of frames lets it finish before a test
        // reads the flags.
        AppVersionReader.Instance.Initialize();
        Host.Run(0.5f);
    }

    [Fact]
    public void PromoButtonOpensThePopupWhoseButtonOpensTheStorePage()
    {
        // Level 16 is the lowest level at which the map shows the button in the next test.
        GameHost.Start(SaveDir, null, SystemLanguage.English, 16);
        GoToMap();
        // The button exists as soon as the map loads but only becomes active later, hence a second
        // wait.
        Assert.True(Host.RunUntil(() => PromoButton().gameObject.activeSelf, 5f));

        Assert.True(GameHost.Tap("AppPromoAdButton"));
        CrossPromoUI popup = UnityEngine.Object.FindObjectOfType<CrossPromoUI>();
        Assert.Equal("Sample Puzzle", popup.titleTxt.Get());
        Assert.True(GameHost.Tap("PromoStoreButton"));

        // Exactly one URL must be opened, so a second open, or none, fails this assert.
        Assert.Equal(new[] { "market://details?id=com.calvolin.SamplePuzzle&referrer=utm_source%3Dcalvolin%26utm_medium%3Dinappcross%26utm_campaign%3Dcom.calvolin.MonsterPop" }, Host.OpenedUrls);
        PromoApp app = AppInstallChecker.Instance.GetAppToPromote();
        Assert.Equal(app.interstitialUrls[1], AppInstallChecker.Instance.GetLowestViewed(app.interstitialUrls));
    }

    [Fact]
    public void PromoButtonNeedsItsLevelAndItsIcon()
    {
        // Each combination gets its own save folder so no prefs carry over between the calls; with
        // served false the server root is moved to the bare SaveDir, and the 16/false case expects
        // the button to stay hidden.
        Func<int, bool, int, bool> shown = (level, served, scene) =>
        {
            GameHost.Start(Path.Combine(SaveDir, level + "-" + served + "-" + scene), null, SystemLanguage.English, level);
            if (!served)
            {
                WebCacher.ServerRoot = new Uri(SaveDir).AbsoluteUri;
            }
            SceneManager.LoadScene(scene);
            Host.Run(1f);
            return PromoButton().gameObject.activeSelf;
        };

        // The cases sit on both sides of each threshold: 15 and 16 on the map, 20 and 21 in the
        // game scene.
        Assert.False(shown(15, true, Constants.Levels.MAP));
        Assert.True(shown(16, true, Constants.Levels.MAP));
        Assert.False(shown(16, false, Constants.Levels.MAP));
        Assert.False(shown(20, true, Constants.Levels.GAME));
        Assert.True(shown(21, true, Constants.Levels.GAME));
    }

    [Fact]
    public void RateMeButtonOpensTheRatePageThenHides()
    {
        StartGame();
        GoToMap();

        Assert.True(GameHost.Tap("RateMeButton"));
        Assert.Equal(new[] { "market://details?id=" + Communicator.BUNDLE_ID }, Host.OpenedUrls);

        // A second start on the same save must find the button gone, so the tap is remembered
        // across starts.
        StartGame();
        GoToMap();
        Assert.False(GameHost.Tap("RateMeButton"));
    }

    [Theory]
    [InlineData("1.0,1.1", true, false)]
    [InlineData("1.1,1.2", true, true)]
    [InlineData("1.0,1.0", false, false)]
    public void VersionCsvSetsTheUpdateFlags(string versions, bool update, bool force)
    {
        // A too-short line, another game's row and an Android row come first and must be skipped,
        // so only the last row's minimum and latest decide. The three cases put the running
        // version from 1.0 up to below 1.1: latest 1.1 sets the update flag, and minimum 1.1 also
        // sets force.
        ServeVersionCsv("short\nother.game,Unknow,9.0,9.0\nwelrinor.bubbles,Android,9.0,9.0\nwelrinor.bubbles,Unknow," + versions + "\n");

        ReadVersion();

        Assert.Equal(update, AppVersionReader.Instance.UpdateAvailable);
        Assert.Equal(force, AppVersionReader.Instance.ForceUpdateRequired);
    }

    [Fact]
    public void VersionCsvIsFetchedAtMostEvery12HoursAndKept()
    {
        ServeVersionCsv("welrinor.bubbles,Unknow,1.0,1.1\n");
        ReadVersion();
        ServeVersionCsv("welrinor.bubbles,Unknow,1.0,1.0\n");
        // Resuming with a changed CSV inside the 12 hours must not refetch, so the flag from the
        // first read stays and the gate shows nearly 12 hours left.
        Host.Pause(false);
        Host.Run(0.5f);
        Assert.True(AppVersionReader.Instance.UpdateAvailable);
        Assert.InRange(WelrinorEventManager.Instance.GetTimeRemaining(VersionEvent).TotalHours, 11.9, 12);

        // After a reset with no server root, nothing can be fetched, so a flag still set shows the
        // last result was kept in the save.
        Host.Reset(SaveDir);
        WebCacher.ServerRoot = null;
        ReadVersion();
        Assert.True(AppVersionReader.Instance.UpdateAvailable);

        WelrinorEventManager.Instance.RegisterEvent(VersionEvent, UnbiasedTime.Instance.UtcNow());
        ServeVersionCsv("welrinor.bubbles,Unknow,1.0,1.0\n");
        ReadVersion();
        Assert.False(AppVersionReader.Instance.UpdateAvailable);
    }

    [Fact]
    public void HighScoreMergesTheCloudScoreOnceIn48HoursAndSubmitsANewHigh()
    {
        // The cloud leaderboard holds 30 before the game starts; the start merges it into the high
        // score, the highest unlocked level and a level-30 score between its one- and two-star
        // thresholds.
        UM_GameServiceManager.Instance.SubmitScore(GameServiceManager.SCORE_LEADERBOARD_ID, 30);
        StartGame();
        Host.Run(5f);

        Assert.Equal(30, ScoreManager.Instance.HighScore);
        Assert.Equal(30, LevelPlayerPrefs.GetMaxUnlockedLevel());
        Assert.InRange(LevelPlayerPrefs.GetScore(30), LevelPlayerPrefs.GetScoreForStar(30, 1), LevelPlayerPrefs.GetScoreForStar(30, 2));

        // 31 raises the cloud score but the later 25 must not lower it.
        ScoreManager.Instance.SubmitScore(31);
        ScoreManager.Instance.SubmitScore(25);
        Assert.Equal(31, UM_GameServiceManager.Instance.GetCurrentPlayerScore(GameServiceManager.SCORE_LEADERBOARD_ID, UM_TimeSpan.ALL_TIME).LongScore);

        // A higher cloud score right after must not be merged again inside the 48 hours, so the
        // local values stay at 31.
        UM_GameServiceManager.Instance.SubmitScore(GameServiceManager.SCORE_LEADERBOARD_ID, 50);
        StartGame();
        Host.Run(5f);
        Assert.Equal(31, ScoreManager.Instance.HighScore);
        Assert.Equal(31, LevelPlayerPrefs.GetMaxUnlockedLevel());
    }

    [Fact]
    public void AchievementsUnlockAtTheirThresholdsOnceConnected()
    {
        GameServiceManager services = GameServiceManager.Instance;
        UM_GameServiceManager um = UM_GameServiceManager.Instance;
        // Before any connection a report returns false, and the first ShowAchievementUI records no
        // screen while the calls after it do.
        Assert.False(services.ReportAllLevelAchievements(15));
        services.ShowAchievementUI();
        Assert.Empty(um.ShownScreens);
        services.ShowAchievementUI();
        services.ShowLeaderboardHighScoreUI();
        Assert.Equal(new[] { "Achievements", "Leaderboard:" + GameServiceManager.SCORE_LEADERBOARD_ID }, um.ShownScreens);

        // 14 is below the first threshold, a repeated 15 reports nothing new, and 80 completes
        // LANDROCKHILLS; ReportRich likewise fires once at 499 and again at 500.
        Assert.False(services.ReportAllLevelAchievements(14));
        Assert.True(services.ReportAllLevelAchievements(15));
        Assert.False(services.ReportAllLevelAchievements(15));
        Assert.True(services.ReportAllLevelAchievements(80));
        Assert.Equal(100f, um.GetAchievementProgress(GameServiceManager.AchievementIds.LANDROCKHILLS));
        Assert.True(services.ReportRich(499));
        Assert.False(services.ReportRich(499));
        Assert.True(services.ReportRich(500));
        Assert.Equal(new[] { "Farm", "FloatingCloudHouse", "Richer", "Richest" }, um.RevealedAchievements);
    }
}
