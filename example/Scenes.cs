using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>The scenes of the build as the Unity project holds them (scenes themselves are not written: these builders stand for them).</summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene(0, "Preloader", BuildPreloader);
        Host.RegisterScene(1, "UILoader", BuildUILoader);
        Host.RegisterScene(2, "Menu", BuildMenu);
        Host.RegisterScene(3, "Map", BuildMap);
        Host.RegisterScene(4, "Game", BuildGame);
        Dialogs.RegisterPrefabs();
    }

    /// <summary>Scene 0: the Loader with its slider, text and bubbles, and the managers that live across scenes.</summary>
    private static void BuildPreloader()
    {
        Build.Add<TextStrings>("TextStrings");
        Dialogs.AddManager();

        // The Loader sits on its canvas's root, so its DontDestroyOnLoad keeps the whole loading screen.
        GameObject go = Build.Object("Loader", null, false);
        go.AddComponent<Canvas>().sortingOrder = 100;
        Loader loader = go.AddComponent<Loader>();
        loader.LoadingSlider = Build.Add<Slider>("LoadingSlider", go.transform);
        loader.LoadingSlider.maxValue = 100;
        loader.Text = Build.Text("LoadingText", go.transform).gameObject.AddComponent<WelrinorText>();
        loader.loadingBubbles = Build.Object("LoadingBubbles", go.transform, false);
        loader.shader = Build.Add<BWEffect>("BWEffect", go.transform);
        go.SetActive(true);
    }

    /// <summary>Scene 1: the loading UI.</summary>
    private static void BuildUILoader()
    {
    }

    /// <summary>Scene 2: the menu with its HomeCanvas.</summary>
    private static void BuildMenu()
    {
        Canvas canvas = Build.Canvas("HomeCanvas");
        canvas.gameObject.AddComponent<HomeCanvas>();
        Build.Button("ComingSoonButton", canvas.transform, "Coming soon").gameObject.AddComponent<ComingSoonButton>();
    }

    /// <summary>Scene 3: the map of levels.</summary>
    private static void BuildMap()
    {
    }

    /// <summary>Scene 4: the game.</summary>
    private static void BuildGame()
    {
    }
}
