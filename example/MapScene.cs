/*
 * Builds the map scene from code and registers the factories that make its level-button and world
 * prefabs. Build makes a camera and a map canvas holding the world manager, the branch setup, the
 * level marker and the level-select controller. It then makes a HUD canvas with the stars button
 * and the pre-level popup, and lets every feature part add its map objects through Scenes.Each.
 * The controller's object stays inactive until all of that exists, so its fields are set before
 * its Awake runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AppConfig_;
using Welrinor;

/// <summary>Scene 3, the map of levels, and its prefabs.</summary>
public static class MapScene
{
    public static void RegisterPrefabs()
    {
        Host.RegisterPrefab("Map/LevelButton", LevelButtonPrefab);
        // The loop is inclusive from 1, so the keys run World1 through World{UNIQUE_WORLDS}, all
        // built by the same factory; if the constant is below 1, no world prefab is registered.
        for (int i = 1; i <= UnlockManager.UNIQUE_WORLDS; i++)
        {
            Host.RegisterPrefab("MapWorlds/World" + i, WorldPrefab);
        }
    }

    public static Camera MainCamera()
    {
        var camera = Make.Add<Camera>("Main Camera");
        // The MainCamera tag is what Unity's Camera.main looks for.
        camera.tag = "MainCamera";
        camera.orthographicSize = 5f;
        return camera;
    }

    /// <summary>Scene 3: the map of levels, its marker, the stars counter and the pre-level popup.</summary>
    public static void Build()
    {
        MainCamera();
        Canvas canvas = Make.Canvas("MapCanvas");
        var branchPairSetup = Make.Add<BranchPairSetup>("BranchPairSetup", canvas.transform);
        var worldManager = Make.Add<MapWorldManager>("Worlds", canvas.transform);
        // Created inactive, as Make.Object allows, so the controller's Awake waits for the
        // activation at the end of Build.
        GameObject controllerObject = Make.Object("LevelSelectController", canvas.transform, false);
        controllerObject.AddComponent<TouchScroller>();
        var controller = controllerObject.AddComponent<LevelSelectController>();
        controller.MapCanvas = canvas.transform;
        controller.branchPairSetup = branchPairSetup;
        controller.worldManager = worldManager;
        controller.squirrelIcon = Make.Add<MovingQueue>("LevelMarker", canvas.transform).gameObject;
        controller.whatsNextButton = Make.Add<WhatsNextButton>("WhatsNextButton", canvas.transform);

        Canvas hud = Make.Canvas("MapHUD", 10);
        var starButton = Make.Button("TotalStarButton", hud.transform).gameObject.AddComponent<TotalStarButton>();
        starButton.counter = Make.Text("TotalStars", starButton.transform).gameObject.AddComponent<TotalStarsCounter>();
        starButton.counter.UpdateTextOnChange = true;

        PreLevelPopUp popup = Make.Add<PreLevelPopUp>("PreLevelPopUp", hud.transform);
        popup.levelText = Make.Text("Level", popup.transform);
        popup.scoreText = Make.Text("Score", popup.transform);
        // Gives exactly three star objects, Star1 to Star3, in that order in the array.
        popup.stars = Enumerable.Range(1, 3).Select(i => Make.Object("Star" + i, popup.transform)).ToArray();
        Make.Button("PlayLevelButton", popup.transform, "Play", popup.Play);
        Make.Button("ClosePopupButton", popup.transform, "Close", popup.Clean);
        controller.preLevelPopup = popup;
        // Each feature's AddToMap puts its buttons on the HUD canvas, whose sorting order 10 draws
        // it above the map canvas at 0.
        Scenes.Each("AddToMap", hud.transform);
        // Activating last means the controller wakes with every field, popup and feature object
        // already in place.
        controllerObject.SetActive(true);
    }

    /// <summary>A level button: its tap selects the level.</summary>
    private static GameObject LevelButtonPrefab()
    {
        // A null parent makes the button a root object, so the whole prefab hangs from it.
        Button button = Make.Button("LevelButton", null);
        SelectLevel level = button.gameObject.AddComponent<SelectLevel>();
        level.levelText = Make.Text("Number", button.transform);
        level.lockIcon = Make.Object("Lock", button.transform);
        level.stars = Enumerable.Range(1, 3).Select(i => Make.Object("Star" + i, button.transform)).ToArray();
        button.onClick.AddListener(level.OnClick);
        return button.gameObject;
    }

    /// <summary>A world of the map: 20 slots, one above the other, that hold the level buttons.</summary>
    private static GameObject WorldPrefab()
    {
        GameObject world = Make.Object("World");
        MapWorld map = world.AddComponent<MapWorld>();
        Transform levels = Make.Object("Levels", world.transform).transform;
        // Slot i sits at x = -1 when i is even and +1 when odd, with y = 0.5 + 1.1·i. For example,
        // i = 0 gives Slot1 at (-1, 0.5), i = 1 gives Slot2 at (1, 1.6), and i = 2 gives Slot3 at
        // (-1, 2.7), so the levels zigzag upward.
        map.slots = Enumerable.Range(0, UnlockManager.WORLD_SIZE).Select(i =>
        {
            Transform slot = Make.Object("Slot" + (i + 1), levels).transform;
            slot.localPosition = new Vector3(i % 2 == 0 ? -1f : 1f, 0.5f + i * 1.1f, 0f);
            return slot;
        }).ToArray();
        return world;
    }
}
