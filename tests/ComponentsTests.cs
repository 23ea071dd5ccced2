/*
 * Tests smaller menu and UI components, either in the running game or on objects built with Make.
 * These are the play hint's delayed hand and the menu fade-in, the settings panel, ToggleObjects
 * with TweenMe, the high-score count-up, language-driven text including right-to-left, and
 * orientation with canvas scaling. Menu and MenuText look up objects by path under the HomeCanvas.
 * Several of those objects are asserted inactive, so the path lookup has to reach hidden children
 * too.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

public class ComponentsTests : World
{
    private static GameObject Menu(string path)
    {
        return Object.FindObjectOfType<HomeCanvas>().transform.Find(path).gameObject;
    }

    private static string MenuText(string path)
    {
        return Menu(path).GetComponent<Text>().text;
    }

    [Fact]
    public void MenuHintShowsAfterItsDelayAndRestartsTheDelayWhenShownAgain()
    {
        StartGame();
        GameObject hint = Menu("PlayHint"), hand = Menu("PlayHint/Hand");
        Assert.False(hand.activeSelf);
        Host.Run(3f);
        // The hand first appears by 3 s after the menu opens.
        Assert.True(hand.activeSelf);

        hint.SetActive(false);
        // Hiding the hint also hides its hand.
        Assert.False(hand.activeSelf);
        hint.SetActive(true);
        Host.Run(2f);
        hint.SetActive(false);
        hint.SetActive(true);
        Host.Run(2f);
        // The delay restarts each time the hint is shown. Two seconds after the last show the hand
        // is still hidden, and at 3.1 s it is shown, so the delay lies between 2 and 3.1 s.
        Assert.False(hand.activeSelf);
        Host.Run(1.1f);
        Assert.True(hand.activeSelf);

        // The menu's fade-in starts from opaque each time it is shown.
        CanvasRenderer fade = Menu("FadeIn").GetComponent<CanvasRenderer>();
        Assert.Equal(0f, fade.GetAlpha());
        Menu("FadeIn").SetActive(false);
        Menu("FadeIn").SetActive(true);
        Assert.Equal(1f, fade.GetAlpha());
        Host.Run(1.5f);
        // Alpha near 0.5 after 1.5 s fits a linear fade from 1 to 0 over about 3 s.
        Assert.InRange(fade.GetAlpha(), 0.4f, 0.6f);
    }

    [Fact]
    public void SettingsPanelHidesPlayWhileOpenAndItsRecordingToggleHides()
    {
        StartGame();
        Assert.True(GameHost.Tap("SettingsButton"));
        Assert.False(Menu("PlayButton").activeSelf);
        Assert.False(Menu("SettingsButton").activeSelf);
        // Opening settings hides the play and settings buttons as well as the panel's recording
        // toggle.
        Assert.False(Menu("SettingsPanel/RecordingToggle").activeSelf);
        Assert.True(GameHost.Tap("CloseSettingsButton"));
        Assert.True(Menu("PlayButton").activeSelf);
        Assert.True(Menu("SettingsButton").activeSelf);
    }

    [Fact]
    public void ObjectsWithATweenAreTweenedClosedAndComeBackWhenTheToggleGoesOff()
    {
        GameObject tweened = Make.Object("Tweened");
        tweened.AddComponent<TweenMe>();
        // The toggle is created inactive so that toDisable is set before it is switched on.
        GameObject toggle = Make.Object("Toggle", null, false);
        toggle.AddComponent<ToggleObjects>().toDisable = new[] { tweened };

        toggle.SetActive(true);
        // An object with TweenMe is not turned off at once; it stays active while the tween closes
        // it, and is off within 1 s.
        Assert.True(tweened.activeSelf);
        Host.Run(1f);
        Assert.False(tweened.activeSelf);
        toggle.SetActive(false);
        // Turning the toggle off brings the tweened object back at once, without waiting for a
        // tween.
        Assert.True(tweened.activeSelf);
    }

    [Theory]
    [InlineData(200)]
    [InlineData(21000)]
    public void HighScoreCountsUpToTheSavedScore(int score)
    {
        // The saved score is written through ObscuredPrefs before start so that the menu reads it
        // when it opens.
        ObscuredPrefs.SetLong(ScoreManager.HIGH_SCORE_PP, score);
        StartGame();
        // On opening, the menu shows a value below the saved score. Both 200 and 21000 must reach
        // the exact value within 3 s.
        Assert.InRange(int.Parse(MenuText("HighScore")), 0, score - 1);
        Host.Run(3f);
        Assert.Equal(score.ToString(), MenuText("HighScore"));
    }

    [Fact]
    public void LanguageNameAndRightToLeftTextFollowTheLanguage()
    {
        StartGame();
        Assert.True(GameHost.Tap("SettingsButton"));
        Assert.Equal("English", MenuText("SettingsPanel/Language"));

        TextStrings.Instance.Initialize("AR");
        Assert.Equal("العربية", MenuText("SettingsPanel/Language"));
        // Under AR the visible Text holds the string in reverse for right-to-left display, while
        // UnicodeText.Get still returns it in reading order.
        Assert.Equal("sgnitteS", MenuText("SettingsPanel/Title"));
        Assert.Equal("Settings", Menu("SettingsPanel/Title").GetComponent<UnicodeText>().Get());

        // A manual label set as Unicode takes the Unicode font while such a language is on.
        var playerName = Menu("SettingsPanel/PlayerName").GetComponent<UnicodeManualText>();
        // The label is set as Unicode text, so the font it reports must be TextStrings'
        // unicodeFont.
        playerName.SetUnicode("名前");
        Assert.NotNull(playerName.GetFont());
        Assert.Same(TextStrings.Instance.unicodeFont, playerName.GetFont());

        TextStrings.Instance.Initialize("FR");
        Assert.Equal("Français", MenuText("SettingsPanel/Language"));
        // Switching to FR puts the title back in reading order.
        Assert.Equal("Settings", MenuText("SettingsPanel/Title"));
    }

    [Fact]
    public void OrientationEventFiresOnlyWhenTheScreenTurns()
    {
        StartGame();
        DeviceOrientationMonitor monitor = DeviceOrientationMonitor.Instance;
        Assert.Equal(DeviceOrientationMonitor.Orientation.PORTRAIT, monitor.orientation);
        int changes = 0;
        monitor.OrientationChanged += () => changes++;

        Host.Run(1f);
        Assert.Equal(0, changes);
        // The event fires once per turn, after a second in which nothing changed.
        Host.SetScreen(1920, 1080);
        Host.Run(1f);
        Assert.Equal(1, changes);
        Assert.Equal(DeviceOrientationMonitor.Orientation.LANDSCAPE, monitor.orientation);
        // A square 1080×1080 screen counts as portrait, and the switch back is reported within a
        // single frame.
        Host.SetScreen(1080, 1080);
        Host.Frame();
        Assert.Equal(2, changes);
        Assert.Equal(DeviceOrientationMonitor.Orientation.PORTRAIT, monitor.orientation);

        // The dialogs' canvas matches height on a 4:3 portrait screen and width on a 16:9 one.
        GameObject dialogs = Object.FindObjectOfType<WelrinorDialog>().gameObject;
        foreach ((int width, int height, float match) in new[] { (1536, 2048, 1f), (1080, 1920, 0f) })
        {
            Host.SetScreen(width, height);
            // The dialogs object is turned off and on after each screen change, and the scaler's
            // match value is checked afterwards: 1 on the 1536×2048 screen and 0 on the 1080×1920
            // one.
            dialogs.SetActive(false);
            dialogs.SetActive(true);
            Assert.Equal(match, dialogs.GetComponent<CanvasScaler>().matchWidthOrHeight);
        }
    }
}
