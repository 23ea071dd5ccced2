/*
 * Builds the audio side of the game and the parts tied to it: the sound and music managers of
 * scene 0, the menu's comic button, the map's life bonus and snow, the game's bubble-burst pool
 * and the continue countdown's notepad, and the comic scene itself. RegisterPrefabs must run
 * before AddToGame, since the spawner fetches the two burst prefabs by their registered names.
 * Public fields are set directly and private ones through Dialogs.Set, and small helpers make
 * silent clips, non-autoplaying sources and fading gradients.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>What the scenes and prefabs hold for issue 14's part of the game.</summary>
public static class Audio
{
    /// <summary>
    /// The index BuildComic is registered under, and the one the menu's comic button loads.
    /// </summary>
    public const int ComicScene = 5;
    /// <summary>
    /// One pop clip per bubble colour, matching the six colours AddToGame hands the burst spawner.
    /// </summary>
    private const int BubbleColors = 6;

    public static void RegisterPrefabs()
    {
        Host.RegisterScene(ComicScene, "Comic", BuildComic);
        Host.RegisterPrefab("Pfx/BubbleBurst", () => Burst("BubbleBurst"));
        Host.RegisterPrefab("Pfx/BombBurst", () => Burst("BombBurst"));
    }

    /// <summary>Scene 0: the sound manager with its pooled source and clips, and the music manager with its two looping sources (on a canvas, so show lists them).</summary>
    public static void AddManagers()
    {
        BaseManager sounds = Make.Add<BaseManager>("BaseManager");
        sounds.mySource = Source("SoundSource", sounds.transform, false);
        sounds.ingameEffect = new BaseManager.SFXInGameEffect
        {
            bubbleSound = Enumerable.Range(0, BubbleColors).Select(i => Clip("Pop" + i, 0.5f)).ToArray(),
        };

        // Put on a canvas so GameHost.Show, which only walks open canvases, lists the two sources
        // with their clip, state and volume.
        BgMusicManager music = Make.Canvas("BgMusicManager", -1).gameObject.AddComponent<BgMusicManager>();
        music.menuMusic = Clip("Menu", 90f);
        music.mapMusic = Clip("Map", 90f);
        music.winClips = new[] { Clip("Win1", 8f), Clip("Win2", 8f) };
        music.s1 = Source("MusicSource1", music.transform, true);
        music.s2 = Source("MusicSource2", music.transform, true);
    }

    /// <summary>The menu offers the intro comic.</summary>
    public static void AddToMenu(Transform canvas)
    {
        Make.Button("ComicButton", canvas, "Comic", () => WelrinorLoading.Instance.ShowLevelLoadingEffect(ComicScene));
    }

    /// <summary>The free-life bonus filling up to its next drop, and the snow of the Christmas season.</summary>
    public static void AddToMap(Transform canvas)
    {
        BonusFillUI bonus = Make.Add<BonusFillUI>("LifeBonus", canvas);
        bonus.bonusEvent = TimelyEventsManager.BonusEvents.Life;
        bonus.image = Make.Add<Image>("LifeBonusFill", bonus.transform);
        bonus.text = Make.Text("LifeBonusTime", bonus.transform);
        bonus.animatedObjToActivate = new List<GameObject> { Make.Object("LifeBonusReady", bonus.transform, false) };

        ChristmasTime christmas = Make.Add<ChristmasTime>("ChristmasTime", canvas);
        christmas.snowEffects = Make.Object("Snow", christmas.transform, false);
    }

    /// <summary>The bubble bursts' pool, and the notepad of the continue offer's countdown.</summary>
    public static void AddToGame(Transform canvas)
    {
        BubblePfxSpawner spawner = Make.Add<BubblePfxSpawner>("BubblePfxSpawner");
        Dialogs.Set(spawner, "bubbleBurstParticle", Host.GetPrefab("Pfx/BubbleBurst"));
        Dialogs.Set(spawner, "bombBurstParticle", Host.GetPrefab("Pfx/BombBurst"));
        Color[] colors = { Color.red, Color.green, Color.blue, Color.yellow, Color.magenta, Color.cyan };
        Dialogs.Set(spawner, "bubbleBurstColors", colors);
        // Textures and gradients are both built from the colour array, so index i of each array
        // belongs to the same colour; the textures are blank 64 by 64 images.
        Dialogs.Set(spawner, "bubbleBurstTextures", colors.Select(c => (Texture)new Texture2D(64, 64)).ToArray());
        Dialogs.Set(spawner, "bubbleBurstGradient", colors.Select(c => Fade(c)).ToArray());

        // Must run after GameScene has built the continue menu, which starts hidden, hence the
        // true that includes inactive children; the first ContinueUI found supplies the timer.
        CountdownTimer timer = canvas.GetComponentsInChildren<ContinueUI>(true)[0].timer;
        // Each step parents to the object made just before it, so this order builds the chain
        // Timer, Notepad, NotepadPad, FlyingPage.
        timer.NotepadPage = Make.Object("Notepad", timer.transform);
        timer._NotePad = Make.Add<FlyPageController>("NotepadPad", timer.NotepadPage.transform);
        timer._NotePad.pageText = Make.Add<TextMeshProUGUI>("NotepadText", timer._NotePad.transform);
        timer._NotePad.flyingPage = Make.Add<RectTransform>("FlyingPage", timer._NotePad.transform);
        timer._NotePad.flyingPageText = Make.Add<TextMeshProUGUI>("FlyingPageText", timer._NotePad.flyingPage);
        timer.fillImage = Make.Add<Image>("TimerFill", timer.transform);
    }

    /// <summary>The intro comic: three panels that slide in, then the versus screen and the button to the menu.</summary>
    private static void BuildComic()
    {
        Canvas canvas = Make.Canvas("ComicCanvas");
        GameObject go = Make.Object("ComicStrips", canvas.transform, false);
        ComicStripsManager comic = go.AddComponent<ComicStripsManager>();
        var panels = new GameObject[3];
        var places = new Transform[3];
        for (int i = 0; i < panels.Length; i++)
        {
            places[i] = Make.Object("Panel" + (i + 1) + "Place", go.transform).transform;
            // Places stack downward 600 units apart: i = 0, 1, 2 give y = 600, 0 and -600.
            places[i].position = new Vector3(0f, 600f - 600f * i, 0f);
            panels[i] = Make.Add<Image>("Panel" + (i + 1), go.transform).gameObject;
            // Each panel starts off to the right at x = 2000 on its place's height, so reaching
            // its place is a sideways move, at the speed of 100 set below.
            panels[i].transform.position = new Vector3(2000f, places[i].position.y, 0f);
        }
        Dialogs.Set(comic, "comicSprites", panels);
        Dialogs.Set(comic, "finalPos", places);
        Dialogs.Set(comic, "speed", 100f);
        foreach (string part in new[] { "versusBG", "rotatingBG", "goodGuys", "badGuys", "actionImage" })
        {
            // The object name is the field name with its first letter raised, so versusBG becomes
            // VersusBG.
            Dialogs.Set(comic, part, Make.Object(char.ToUpper(part[0]) + part.Substring(1), go.transform, false));
        }
        Button skip = Make.Button("SkipButton", go.transform, "Skip", comic.BtnSkipDelay);
        skip.gameObject.SetActive(false);
        Dialogs.Set(comic, "skipButton", skip.gameObject);
        Button menu = Make.Button("ComicMenuButton", go.transform, "Menu", comic.KillScene);
        menu.gameObject.SetActive(false);
        Dialogs.Set(comic, "goToMenuButton", menu.gameObject);
        // The strip was made with false and is turned on only after every reference is set, so its
        // components wake with them in place.
        go.SetActive(true);
    }

    private static WelrinorAudioSource Source(string name, Transform parent, bool loop)
    {
        WelrinorAudioSource source = Make.Add<WelrinorAudioSource>(name, parent);
        AudioSource audio = source.GetComponent<AudioSource>();
        audio.playOnAwake = false;
        audio.loop = loop;
        return source;
    }

    private static AudioClip Clip(string name, float seconds)
    {
        // Length is samples per channel at 44100 Hz in stereo: 0.5 s gives 22050 and 90 s gives
        // 3969000; the clip is silent and not streamed.
        return AudioClip.Create(name, (int)(44100 * seconds), 2, 44100, false);
    }

    private static GameObject Burst(string name)
    {
        GameObject go = Make.Object(name, null, false);
        // MainModule is a struct, but its setters write through to the particle system, so setting
        // the local copy's duration to one second takes effect.
        ParticleSystem.MainModule main = go.AddComponent<PfxBubbleBurst>().GetComponent<ParticleSystem>().main;
        main.duration = 1f;
        return go;
    }

    private static Gradient Fade(Color color)
    {
        var gradient = new Gradient();
        // Colour stays fixed while alpha runs from 1 at the start to 0 at the end, so halfway
        // through the burst is half transparent.
        gradient.SetKeys(new[] { new GradientColorKey(color, 0f), new GradientColorKey(color, 1f) },
            new[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(0f, 1f) });
        return gradient;
    }
}
