using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Welrinor;

/// <summary>What the scenes and prefabs hold for issue 6's part of the game.</summary>
public static class Boosts
{
    /// <summary>The packs the buy panel offers; 2 is the free tutorial pack.</summary>
    private static readonly int[] Packs = { 2, 5, 10 };

    public static void RegisterPrefabs()
    {
        Host.RegisterPrefab("Boosts/BoostIcon", () => Make.Add<Image>("BoostIcon").gameObject);
        Host.RegisterPrefab("Boosts/BoostPower", () => Make.Object("BoostPower"));
    }

    /// <summary>Scene 0: the tutorial overlay that points at the free pack.</summary>
    public static void AddManagers()
    {
        GameObject go = Make.Object("TutorialOverlay", null, false);
        go.AddComponent<Canvas>().sortingOrder = 45;
        TutorialOverlay overlay = go.AddComponent<TutorialOverlay>();
        overlay.hand = Make.Object("Hand", go.transform, false);
        overlay.dim = Make.Object("Dim", go.transform, false);
        overlay.blocker = Make.Object("Blocker", go.transform, false);
        go.SetActive(true);
    }

    /// <summary>The pre-level popup's boost buttons and the map's buy panel.</summary>
    public static void AddToMap(Transform canvas)
    {
        Transform popup = Object.FindObjectOfType<AppConfig_.PreLevelPopUp>().transform;
        foreach (BoostType boost in new[] { BoostType.Arrow, BoostType.Splash, BoostType.PlusBalls })
        {
            Button(boost, popup);
        }
        BuyPanel(canvas);
    }

    /// <summary>The booster bar's gameplay boosts, which the scene controller switches with the bottom panel, and the game's buy panel.</summary>
    public static void AddToGame(Transform canvas)
    {
        GameSceneController scene = Object.FindObjectOfType<GameSceneController>();
        Transform bar = canvas.Find("BottomPanel/BoosterBar");
        // The bar's first child is its background, not a boost button.
        Make.Add<Image>("BarBackground", bar);
        Dialogs.Set(scene, "Bomb", Button(BoostType.Bomb, bar));
        Dialogs.Set(scene, "Rainbow", Button(BoostType.Magic, bar));
        Dialogs.Set(scene, "FireBall", Button(BoostType.Fireball, bar));
        Dialogs.Set(scene, "Rope", Button(BoostType.Snake, bar));
        BuyPanel(canvas);
    }

    /// <summary>A boost button in its slot (whose image takes the locked material), with its count, selected mark, lock and unlock level.</summary>
    private static Button Button(BoostType boost, Transform parent)
    {
        Transform slot = Make.Add<Image>(boost + "Slot", parent).transform;
        Button button = Make.Button(boost + "Boost", slot);
        BoostButton ui = button.gameObject.AddComponent<BoostButton>();
        ui.myBoost = boost;
        ui.counterObj = Make.Object("Counter", button.transform);
        ui.counterText = Label("Count", ui.counterObj.transform);
        ui.selectedObj = Make.Object("Selected", button.transform);
        Dialogs.Set(ui, "lockObj", Make.Object("Lock", button.transform));
        Dialogs.Set(ui, "unlockInfo", Make.Text("UnlockInfo", button.transform, "Level " + UnlockManager.Instance.boostUnlockMap[boost]).gameObject);
        return button;
    }

    /// <summary>The buy panel: the boost's name, description and icon, a button per pack, close, and the gems while it is open.</summary>
    private static void BuyPanel(Transform canvas)
    {
        BoostDialogUI ui = Make.Add<BoostDialogUI>("BoostDialog", canvas);
        ui.content = Make.Add<PlaneTweener>("BoostPanel", ui.transform);
        Transform panel = ui.content.transform;
        ui.titleText = Label("Title", panel);
        ui.descriptionText = Label("Description", panel);
        ui.icon = Make.Add<Image>("Icon", panel);
        foreach (int count in Packs)
        {
            BuyBoostItemUI item = Make.Button("BuyBoost" + count, panel).gameObject.AddComponent<BuyBoostItemUI>();
            item.count = count;
            item.icon = Make.Add<Image>("Icon", item.transform);
            item.counterText = Make.Add<TextMeshProUGUI>("Count", item.transform);
            item.costText = Make.Add<TextMeshProUGUI>("Cost", item.transform);
            item.costText.gameObject.AddComponent<WelrinorText>();
        }
        Button close = Dialogs.CloseButton(panel, text => ui.ClosePressed());
        Dialogs.Set(ui, "welrinorEscapeButton", close.GetComponent<WelrinorEscapeButton>());
        ui.coins = Make.Add<TweenMe>("BoostCoins", ui.transform);
        Text gems = Make.Text("Gems", ui.coins.transform, ItemManager.Gems.ToString());
        ItemManager.GemsChanged += () => gems.text = ItemManager.Gems.ToString();
        ui.imgPrefab = Host.GetPrefab("Boosts/BoostIcon");
        foreach (FieldInfo field in typeof(BoostDialogUI).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (field.Name.StartsWith("boostPower_"))
            {
                field.SetValue(ui, Host.GetPrefab("Boosts/BoostPower"));
            }
        }
    }

    private static WelrinorText Label(string name, Transform parent)
    {
        return Make.Text(name, parent).gameObject.AddComponent<WelrinorText>();
    }
}
