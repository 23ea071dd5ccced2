using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Welrinor;

/// <summary>What the scenes and prefabs hold for issue 16's part of the game: the small UI components.</summary>
public static class Components
{
    /// <summary>Scene 0: the orientation monitor and the recorder; the dialogs' canvas takes each scene's camera.</summary>
    public static void AddManagers()
    {
        Make.Add<DeviceOrientationMonitor>("DeviceOrientationMonitor");
        Make.Add<WelrinorIosRecorder>("WelrinorIosRecorder");
        Object.FindObjectOfType<WelrinorDialog>().gameObject.AddComponent<SetCanvasSetting>();
    }

    /// <summary>The menu: its fade-in, the logo's animator, the hint shown after a while, the high score and the settings panel.</summary>
    public static void AddToMenu(Transform canvas)
    {
        Make.Add<Image>("FadeIn", canvas).gameObject.AddComponent<TweenImageAlpha>();
        GameObject logo = Make.Object("Logo", canvas, false);
        logo.AddComponent<DelayedAnimator>().animators = new[] { Make.Add<Animator>("LogoAnimation", logo.transform) };
        logo.SetActive(true);
        GameObject hint = Make.Object("PlayHint", canvas, false);
        DelayedEnable delayed = hint.AddComponent<DelayedEnable>();
        delayed.delay = 3f;
        delayed.toEnable = new[] { Make.Object("Hand", hint.transform) };
        hint.SetActive(true);
        Make.Text("HighScore", canvas, WelrinorSingleton<ScoreManager>.Instance.HighScore.ToString()).gameObject.AddComponent<TweenNumber>();

        GameObject panel = Make.Object("SettingsPanel", canvas, false);
        Button open = Make.Button("SettingsButton", canvas, "Settings", () => panel.SetActive(true));
        panel.AddComponent<ToggleObjects>().toDisable = new[] { canvas.Find("PlayButton").gameObject, open.gameObject };
        Make.Text("Title", panel.transform, "Settings").gameObject.AddComponent<UnicodeText>();
        Make.Text("Language", panel.transform).gameObject.AddComponent<CurrentLanguage>();
        Make.Text("PlayerName", panel.transform, "Player").gameObject.AddComponent<UnicodeManualText>();
        Make.Add<IosRecordingToggle>("RecordingToggle", panel.transform);
        Make.Button("CloseSettingsButton", panel.transform, "Close", () => panel.SetActive(false));
    }

    /// <summary>The game: the booster bar's spacing, the text effect, the pause menu's particles, and the win menu's share button and rewards raising the top bar.</summary>
    public static void AddToGame(Transform canvas)
    {
        Transform bar = canvas.Find("BottomPanel/BoosterBar");
        Dialogs.Set(bar.gameObject.AddComponent<DynamicLayoutSpacing>(), "layoutGroup", bar.GetComponent<LayoutGroup>());
        CustomTextEffect effect = Make.Add<CustomTextEffect>("TextEffect", canvas);
        var tween = Make.Add<TweenMe>("EffectPanel", effect.transform);
        Dialogs.Set(effect, "tween", tween);
        Dialogs.Set(effect, "text", Make.Text("EffectText", tween.transform).gameObject.AddComponent<WelrinorText>());
        tween.gameObject.SetActive(false);
        Make.Add<UnscaledParticleSystem>("PauseParticles", canvas.Find("PauseMenu"));

        GameObject top = canvas.Find("TopPanel").gameObject;
        top.AddComponent<Canvas>();
        top.AddComponent<GraphicRaycaster>();
        TopBar topBar = top.AddComponent<TopBar>();
        Transform win = canvas.Find("WinMenu");
        Make.Button("ShareButton", win, "Share").gameObject.AddComponent<IosRecorderShareButton>();
        var showGift = new UnityEvent();
        showGift.AddListener(topBar.ShowGift);
        Make.Add<CallUnityActions>("Rewards", win).eventList = new[] { showGift };
    }
}
