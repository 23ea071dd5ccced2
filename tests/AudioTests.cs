/*
 * Drives the game's audio and several timed UI parts through the World harness, and each test
 * follows the same pattern. It starts the game, moves it on by tapping objects by name
 * (GameHost.Tap) and by running simulated seconds (Host.Run), then reads components off the scene.
 * Music, Playing and Find read the background-music singleton, the sources it is currently
 * playing, and a component on a uniquely named object. GoToGame taps from the menu into level 1.
 * Settings that the game must see from the start, such as musicOn, are set before StartGame.
 */
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

public class AudioTests : World
{
    private static BgMusicManager Music
    {
        get { return WelrinorSingletonSafe<BgMusicManager>.Instance; }
    }

    /// <summary>
    /// Filters only on isPlaying, so a source faded down to volume 0 that has not been stopped is
    /// still returned. This is why callers pick out a source by volume or by identity instead of
    /// expecting a single result.
    /// </summary>
    private static AudioSource[] Playing()
    {
        return Music.GetComponentsInChildren<AudioSource>().Where(source => source.isPlaying).ToArray();
    }

    /// <summary>
    /// Single throws if no object or more than one object has the name, so every name passed here
    /// must be unique. Callers also read activeSelf as false through it, so AllObjects has to
    /// include inactive objects.
    /// </summary>
    private static T Find<T>(string name) where T : Component
    {
        return Host.AllObjects().Single(go => go.name == name).GetComponent<T>();
    }

    private static void GoToGame()
    {
        Assert.True(GameHost.Tap("PlayButton"));
        Assert.True(GameHost.Tap("Level1"));
        Assert.True(GameHost.Tap("PlayLevelButton"));
        // Three simulated seconds let the tapped transition play out before callers start
        // asserting on the game scene.
        Host.Run(3f);
    }

    [Fact]
    public void TheMapPlaysItsClipAndTheGameCrossFadesToItsOwnOnTheOtherLoopingSource()
    {
        StartGame();
        Assert.True(GameHost.Tap("PlayButton"));
        Host.Run(4f);
        AudioSource map = Playing().Single(source => source.volume > 0f);
        // The map clip is expected to be "Xmas" while SeasonalPackManager reports Christmas, and
        // "Map" otherwise.
        Assert.Equal(WelrinorSingleton<SeasonalPackManager>.Instance.IsChristmas ? "Xmas" : "Map", map.clip.name);

        Assert.True(GameHost.Tap("Level1"));
        Assert.True(GameHost.Tap("PlayLevelButton"));
        // RunUntil waits up to 3 s for the game clip to start, so the half-second measured next
        // begins at a known point in the fade.
        Assert.True(Host.RunUntil(() => Playing().Any(source => source.clip.name == "InGame_1"), 3f));
        Host.Run(0.5f);
        // At this point the map source is still playing and audible, so exactly two sources are
        // playing and the other one must be the game's.
        AudioSource game = Playing().Single(source => source != map);
        Assert.Equal("InGame_1", game.clip.name);
        // Half a second into the cross-fade neither volume has reached its end. The map has
        // started falling and the game has started rising toward 0.2, the level it holds after
        // three more seconds.
        Assert.InRange(map.volume, 0.01f, 0.49f);
        Assert.InRange(game.volume, 0.01f, 0.19f);

        Host.Run(3f);
        Assert.Equal(0f, map.volume);
        Assert.Equal(0.2f, game.volume);
        // Five more seconds with the game clip still playing is what the test name calls the
        // looping source.
        Host.Run(5f);
        Assert.True(game.isPlaying);
    }

    [Fact]
    public void WithMusicOffNothingPlaysAndTurningItOnResumesTheCurrentClip()
    {
        // With music off before start, the game loads its level without sounding anything, yet it
        // still keeps track of the current clip.
        WelrinorSingleton<WelrinorSetting>.Instance.userSetting.musicOn = false;
        StartGame();
        GoToGame();
        Assert.Empty(Playing());

        WelrinorSingleton<WelrinorSetting>.Instance.userSetting.musicOn = true;
        // UnMute is expected to start the clip the game had chosen while muted, which is the
        // level's InGame_1.
        Music.UnMute();
        AudioSource playing = Playing().Single();
        Assert.Equal("InGame_1", playing.clip.name);

        Music.PlayGameClip(playing.clip);
        Host.Run(3f);
        Assert.Equal(1f, playing.volume);
        // Mute is expected to stop the source outright, not just silence it.
        Music.Mute();
        Assert.False(playing.isPlaying);
    }

    [Fact]
    public void SoundsReuseAnIdlePooledSourceGrowThePoolWhenAllAreBusyAndAreSilentWithSoundOff()
    {
        StartGame();
        BaseManager sounds = BaseManager.Instance;
        // The name filter keeps the source called SoundSource out of the count. Passing true
        // includes inactive pooled sources, so the count is the full size of the pool.
        AudioSource[] Pool() => sounds.GetComponentsInChildren<AudioSource>(true).Where(s => s.name != "SoundSource").ToArray();
        // 22050 samples at 44100 Hz make a 0.5 s clip, which is why 0.6 s later every pop has
        // ended.
        AudioClip pop = AudioClip.Create("Pop", 22050, 1, 44100, false);
        Assert.Equal(25, Pool().Length);

        sounds.CreatePlayAudioObject(pop);
        AudioSource first = Pool().Single(s => s.isPlaying);
        sounds.CreatePlayAudioObject(pop);
        Assert.Equal(2, Pool().Count(s => s.isPlaying));
        Host.Run(0.6f);
        Assert.DoesNotContain(Pool(), s => s.isPlaying);
        sounds.CreatePlayAudioObject(pop);
        // Once all sources are idle, the next sound is expected to take the same pooled source as
        // the first one.
        Assert.Same(first, Pool().Single(s => s.isPlaying));

        // One source is busy and 24 are idle, so the first 24 plays fill the idle ones. The 25th
        // finds every source busy and grows the pool from 25 to 26.
        for (int i = 0; i < 25; i++)
        {
            sounds.CreatePlayAudioObject(pop);
        }
        Assert.Equal(26, Pool().Length);
        Assert.All(Pool(), s => Assert.True(s.isPlaying));

        sounds.StartSpinWheelSFX();
        // After 5 s every 0.5 s pop has ended, so the only source still playing must be the
        // spin-wheel sound.
        Host.Run(5f);
        AudioSource wheel = Pool().Single(s => s.isPlaying);
        Assert.Equal(sounds.sfxUI.spinWheel, wheel.clip);
        sounds.StopSpinWheelSFX();
        Assert.False(wheel.isPlaying);

        // With soundOn false, neither a one-shot sound nor the spin wheel is expected to start any
        // pooled source.
        WelrinorSingleton<WelrinorSetting>.Instance.userSetting.soundOn = false;
        sounds.CreatePlayAudioObject(pop);
        sounds.StartSpinWheelSFX();
        Assert.DoesNotContain(Pool(), s => s.isPlaying);
    }

    [Fact]
    public void BubbleBurstsTakeAPooledEffectTintedPerColourWithItsPop()
    {
        StartGame();
        GoToGame();
        BubblePfxSpawner spawner = BubblePfxSpawner.Instance;

        spawner.SpawnColoredParticleEffect(2, new Vector3(1f, 2f, 0f));
        ParticleSystem burst = spawner.GetComponentsInChildren<ParticleSystem>().Single();
        // The colour index chooses both the tint (index 2 gives blue) and the pop clip named Pop2.
        Assert.Equal(Color.blue, burst.main.startColor);
        Assert.Equal(new Vector3(1f, 2f, 0f), burst.transform.position);
        Assert.Equal("Pop2", BaseManager.Instance.GetComponentsInChildren<AudioSource>().Single(s => s.isPlaying).clip.name);

        Host.Run(1.5f);
        // GetComponentsInChildren without true skips inactive children, so an empty result means
        // the burst went back to the pool inactive after 1.5 s.
        Assert.Empty(spawner.GetComponentsInChildren<ParticleSystem>());
        spawner.SpawnColoredParticleEffect(0, Vector3.zero);
        Assert.Same(burst, spawner.GetComponentsInChildren<ParticleSystem>().Single());
        // childCount also counts inactive children. The spawner still holds 25 effects because
        // spawning reused the pooled burst instead of adding a new one.
        Assert.Equal(25, spawner.transform.childCount);
    }

    [Fact]
    public void TheLifeBonusCountsDownToItsSavedTimeAcrossARestartThenShowsReady()
    {
        StartGame();
        Assert.True(GameHost.Tap("PlayButton"));
        Assert.True(Find<Transform>("LifeBonusReady").gameObject.activeSelf);

        // Saved in one region's format and read back after the device moves to another.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        TimelyEventsManager.ResetTime(TimelyEventsManager.BonusEvents.Life);
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Host.Run(100f);
        Assert.False(Find<Transform>("LifeBonusReady").gameObject.activeSelf);
        Assert.InRange(Find<Image>("LifeBonusFill").fillAmount, 0.09f, 0.11f);
        // These values fit a 1000-second wait. After 100 of 1000 s the fill is 0.1, and 900 s
        // remain, which shows as 15:00.
        Assert.Matches(@"^(14:5\d|15:00)$", Find<Text>("LifeBonusTime").text);

        Host.Quit();
        // Starting again on the same SaveDir reloads the saved reset time. The culture is put back
        // only after Initilize, so the saved time is read in en-US.
        GameHost.Start(SaveDir);
        TimelyEventsManager.Initilize();
        CultureInfo.CurrentCulture = culture;
        Assert.True(GameHost.Tap("PlayButton"));
        Assert.False(Find<Transform>("LifeBonusReady").gameObject.activeSelf);
        // A fill of at most 0.1 after the restart shows the countdown did not jump ahead or start
        // over from a wrong time.
        Assert.InRange(Find<Image>("LifeBonusFill").fillAmount, 0f, 0.1f);
        Host.Run(1000f);
        Assert.True(Find<Transform>("LifeBonusReady").gameObject.activeSelf);
        Assert.Equal(1f, Find<Image>("LifeBonusFill").fillAmount);
        Assert.Equal("", Find<Text>("LifeBonusTime").text);
    }

    [Fact]
    public void TheContinueCountdownTurnsItsNotepadPagesAndDeclinesAtTheEnd()
    {
        StartGame();
        GoToGame();
        // No bubbles left and a finished game are set before the continue menu is shown, so its
        // countdown is the only thing still running.
        GameplayController.Instance.remainBubbleShoot = 0;
        GameplayController.Instance.gameEnded = true;
        GameSceneController.Instance.ShowContinueMenu(true);
        Host.Run(0.5f);
        Assert.Equal("9", Find<TextMeshProUGUI>("NotepadText").text);
        // Half a second in, the page still shows 9 and its timer fill is about half spent.
        Assert.InRange(Find<Image>("TimerFill").fillAmount, 0.4f, 0.6f);

        Host.Run(0.6f);
        Assert.Equal("8", Find<TextMeshProUGUI>("NotepadText").text);
        // Once a page turns, the notepad shows the new number and the flying page carries the old
        // one away.
        Assert.Equal("9", Find<TextMeshProUGUI>("FlyingPageText").text);
        Assert.True(Find<Transform>("FlyingPage").gameObject.activeSelf);

        Host.Run(9f);
        Assert.False(GameSceneController.Instance.ContinueMenu.GetComponent<ContinueUI>().timer.gameObject.activeSelf);
        // When the countdown ends with no choice made, the timer is hidden and the lose menu
        // opens.
        Assert.True(GameSceneController.Instance.LoseMenu.activeSelf);
    }

    [Fact]
    public void TheComicAdvancesAfterTenSecondsOrOnSkipAndEndsInTheMenu()
    {
        StartGame();
        Assert.True(GameHost.Tap("ComicButton"));
        Assert.Equal(Audio.ComicScene, Host.ActiveSceneIndex);
        bool Placed(int panel) => Find<Transform>("Panel" + panel).position == Find<Transform>("Panel" + panel + "Place").position;

        Host.Run(2f);
        Assert.True(Placed(1));
        Assert.False(Placed(2));
        Assert.True(GameHost.Tap("SkipButton"));
        Host.Run(1f);
        Assert.True(Placed(2));
        Host.Run(9f);
        // The timings bracket the ten-second advance. Ten seconds after the skip, panel 3 is not
        // yet in place; twelve seconds after it, panel 3 is.
        Assert.False(Placed(3));
        Host.Run(2f);
        Assert.True(Placed(3));

        Assert.True(GameHost.Tap("SkipButton"));
        Assert.True(Find<Transform>("VersusBG").gameObject.activeSelf);
        // Once the versus screen is up, the skip button can no longer be tapped, so Tap returns
        // false.
        Assert.False(GameHost.Tap("SkipButton"));
        Host.Run(1.5f);
        Assert.True(GameHost.Tap("ComicMenuButton"));
        Host.Run(1f);
        Assert.Equal(Constants.Levels.MenuScene(), Host.ActiveSceneIndex);
    }
}
