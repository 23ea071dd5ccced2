/*
 * Builds the game scene: the two gameplay controllers, a canvas with a top and a bottom panel, and
 * four hidden menus, all handed to the scene controller through its public fields or Dialogs.Set.
 * The buttons call the controller's own methods. The other parts of the game add to this canvas
 * last, through Scenes.Each, since they look up by name what this builder made.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Welrinor;

/// <summary>Scene 4, the game.</summary>
public static class GameScene
{
    /// <summary>Scene 4: the game's controllers, its HUD and its pause, continue, win and lose menus.</summary>
    public static void Build()
    {
        // Uses the map scene's camera setup.
        MapScene.MainCamera();
        Make.Add<GameplayController>("GameplayController");
        Make.Add<NGameplayController>("NGameplayController");
        Canvas canvas = Make.Canvas("GameCanvas");
        var scene = Make.Add<GameSceneController>("GameSceneController");
        Dialogs.Set(scene, "hudCanvas", canvas);
        // The level-up button is a Canvas nested under the HUD canvas, so GameHost's IsOpenCanvas
        // skips it as a root and it is listed only within the game canvas.
        Dialogs.Set(scene, "levelUpButton", Make.Add<Canvas>("LevelUpButton", canvas.transform));

        var top = Make.Add<TweenMe>("TopPanel", canvas.transform);
        Dialogs.Set(scene, "topPanel", top);
        // A canvas group at alpha 0 drops the panel and its children from GameHost.Show's listing.
        Dialogs.Set(scene, "topHeaderCG", top.gameObject.AddComponent<CanvasGroup>());
        Lives.Counter(top.transform);
        Dialogs.Set(scene, "scoreObj", Make.Object("Score", top.transform));
        Dialogs.Set(scene, "birdCountObj", Make.Object("BirdCount", top.transform));
        Dialogs.Set(Make.Add<GameTypeObject>("NeverlandTasks", top.transform), "gameType", GameType.Infinte);
        Make.Button("QuitButton", top.transform, "Quit", scene.QuitAndGoHome);
        Make.Button("RestartButton", top.transform, "Restart", scene.QuitAndRestartGameUsingLife);

        var bottom = Make.Add<TweenMe>("BottomPanel", canvas.transform);
        Dialogs.Set(scene, "bottomPanel", bottom);
        Dialogs.Set(scene, "bottomBG", bottom.gameObject.AddComponent<CanvasGroup>());
        // settingButton is a public field, set directly; this button passes true and Resume passes
        // false.
        scene.settingButton = Make.Button("PauseButton", bottom.transform, "Pause", () => scene.PauseGame(true));
        Dialogs.Set(scene, "boosterBar", Make.Add<HorizontalLayoutGroup>("BoosterBar", bottom.transform));

        scene.PauseMenu = Menu("PauseMenu", canvas);
        Make.Button("ResumeButton", scene.PauseMenu.transform, "Resume", () => scene.PauseGame(false));
        scene.ContinueMenu = ContinueMenu(canvas);
        scene.WinMenu = Menu("WinMenu", canvas);
        Make.Button("NextLevelButton", scene.WinMenu.transform, "Next Level", scene.NextLevel);
        Make.Button("WinMapButton", scene.WinMenu.transform, "Map", scene.CloseWinMenu);
        scene.LoseMenu = Menu("LoseMenu", canvas);
        Make.Button("RetryButton", scene.LoseMenu.transform, "Retry", scene.RestartGameUsingLife);
        Make.Button("LoseMapButton", scene.LoseMenu.transform, "Map", scene.GoToHomeScene);
        // Runs after everything above: Boosts and Components find BottomPanel/BoosterBar,
        // TopPanel, PauseMenu and WinMenu by path, and Audio takes the timer from the ContinueUI
        // built here.
        Scenes.Each("AddToGame", canvas.transform);
    }

    /// <summary>A menu that starts hidden and keeps game touch off while it shows.</summary>
    private static GameObject Menu(string name, Canvas canvas)
    {
        GameObject menu = Make.Object(name, canvas.transform, false);
        menu.AddComponent<DisableGameTouch>();
        return menu;
    }

    private static GameObject ContinueMenu(Canvas canvas)
    {
        // Starts hidden like every menu, so Audio's lookup of it has to include inactive objects.
        GameObject menu = Menu("ContinueMenu", canvas);
        var ui = menu.AddComponent<ContinueUI>();
        Dialogs.Set(ui, "myTweener", menu.AddComponent<PlaneTweener>());
        ui.title = Label("Title", menu.transform);
        ui.description = Label("Description", menu.transform);
        ui.timer = Make.Add<CountdownTimer>("Timer", menu.transform);
        ui.timer.timeText = Make.Add<TextMeshProUGUI>("Seconds", ui.timer.transform);
        Button buy = Make.Button("ContinueButton", menu.transform, null, ui.ContinuePressed);
        ui.costText = Label("Cost", buy.transform);
        Button video = Make.Button("VideoButton", menu.transform, null, ui.RewardedVideoPressed);
        video.gameObject.AddComponent<TweenMe>();
        // The rewarded-video button starts hidden; the UI receives its object as rewardedAd.
        video.gameObject.SetActive(false);
        Dialogs.Set(ui, "rewardedAd", video.gameObject);
        Dialogs.Set(ui, "videoBubbleText", Label("Balls", video.transform));
        Make.Button("NoThanksButton", menu.transform, "No thanks", ui.ClosePressed);
        return menu;
    }

    private static WelrinorText Label(string name, Transform parent)
    {
        // Adds a WelrinorText to a plain Text object, the same helper Boosts has.
        return Make.Text(name, parent).gameObject.AddComponent<WelrinorText>();
    }
}
