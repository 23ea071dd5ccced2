using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AppConfig_;
using Welrinor;

/// <summary>The scenes of the build as the Unity project holds them (scenes themselves are not written: these builders stand for them).</summary>
public static class Scenes
{
    /// <summary>The parts of the game that add their own objects to the scenes.</summary>
    private static readonly Type[] Features =
    {
        typeof(Audio), typeof(Lives), typeof(Shop), typeof(Promo), typeof(SpinWheel), typeof(Quests),
        typeof(Tourney), typeof(Themes), typeof(Boosts), typeof(Figures), typeof(Components),
    };

    /// <summary>Calls the named method of each part that has one.</summary>
    public static void Each(string method, params object[] args)
    {
        foreach (Type feature in Features)
        {
            feature.GetMethod(method)?.Invoke(null, args);
        }
    }

    public static void Register()
    {
        Host.RegisterScene(0, "Preloader", BuildPreloader);
        Host.RegisterScene(1, "UILoader", BuildUILoader);
        Host.RegisterScene(2, "Menu", BuildMenu);
        Host.RegisterScene(3, "Map", MapScene.Build);
        Host.RegisterScene(4, "Game", GameScene.Build);
        Dialogs.RegisterPrefabs();
        MapScene.RegisterPrefabs();
        Each("RegisterPrefabs");
    }

    /// <summary>Scene 0: the Loader with its slider, text and bubbles, and the managers that live across scenes.</summary>
    private static void BuildPreloader()
    {
        Make.Add<TextStrings>("TextStrings");
        Dialogs.AddManager();
        var loading = Make.Add<WelrinorLoading>("WelrinorLoading");
        loading.gameObject.AddComponent<Canvas>().sortingOrder = 90;
        loading.cover = Make.Object("LoadingCover", loading.transform, false);
        var sprites = Make.Add<SpriteLoader>("SpriteLoader");
        sprites.levelButtons = new[] { new SpriteLoader.LevelButton { fromLevel = 1, buttonPrefab = Host.GetPrefab("Map/LevelButton") } };
        Each("AddManagers");

        // The Loader sits on its canvas's root, so its DontDestroyOnLoad keeps the whole loading screen.
        GameObject go = Make.Object("Loader", null, false);
        go.AddComponent<Canvas>().sortingOrder = 100;
        Loader loader = go.AddComponent<Loader>();
        loader.LoadingSlider = Make.Add<Slider>("LoadingSlider", go.transform);
        loader.LoadingSlider.maxValue = 100;
        loader.Text = Make.Text("LoadingText", go.transform).gameObject.AddComponent<WelrinorText>();
        loader.loadingBubbles = Make.Object("LoadingBubbles", go.transform, false);
        loader.shader = Make.Add<BWEffect>("BWEffect", go.transform);
        go.SetActive(true);
    }

    /// <summary>Scene 1: the loading UI.</summary>
    private static void BuildUILoader()
    {
    }

    /// <summary>Scene 2: the menu with its HomeCanvas; Play goes to the map.</summary>
    private static void BuildMenu()
    {
        Canvas canvas = Make.Canvas("HomeCanvas");
        canvas.gameObject.AddComponent<HomeCanvas>();
        Make.Button("PlayButton", canvas.transform, "Play", () => WelrinorLoading.Instance.ShowLevelLoadingEffect(Constants.Levels.MAP));
        Make.Button("ComingSoonButton", canvas.transform, "Coming soon").gameObject.AddComponent<ComingSoonButton>();
        Each("AddToMenu", canvas.transform);
    }

}
