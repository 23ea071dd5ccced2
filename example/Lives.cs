using System;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Object = UnityEngine.Object;

/// <summary>What the scenes and prefabs hold for issue 7's part of the game.</summary>
public static class Lives
{
    /// <summary>Scene 0: the popup canvas (shared with the diamond shop) holding the life shop and its gem counter.</summary>
    public static void AddManagers()
    {
        PopupCanvas popups = Object.FindObjectOfType<PopupCanvas>() ?? Make.Canvas("PopupCanvas", 40).gameObject.AddComponent<PopupCanvas>();
        popups.lifeShop = LifeShop(popups.transform);
    }

    /// <summary>The map's life button, showing the lives, and the gems beside it.</summary>
    public static void AddToMap(Transform canvas)
    {
        BuyLifeButton button = Make.Button("BuyLifeButton", canvas).gameObject.AddComponent<BuyLifeButton>();
        button.pivot = WelrinorPivot.TopLeft;
        Counter(button.transform);
        Follow(Make.Text("Gems", canvas), () => ItemManager.Gems.ToString());
    }

    /// <summary>The lives counter of the map's life button and of the game's HUD.</summary>
    public static void Counter(Transform parent)
    {
        Follow(Make.Text("Lives", parent), () => ItemManager.Lifes + "/" + ItemManager.CapOfLife);
    }

    private static BuyLifeUI LifeShop(Transform parent)
    {
        GameObject go = Make.Object("LifeShop", parent);
        go.AddComponent<PlaneTweener>();
        BuyLifeUI ui = go.AddComponent<BuyLifeUI>();
        Dialogs.Set(ui, "titleText", Label("Title", go.transform));
        ui.description = Label("Description", go.transform);
        ui.lifeCount = Label("LifeCount", go.transform);
        ui.heartTimer = Make.Object("HeartTimer", go.transform);
        ui.timerStatement = Label("TimerStatement", ui.heartTimer.transform);
        Dialogs.Set(ui, "timerTxt", Label("Timer", ui.heartTimer.transform));
        ui.heartNotification = Make.Object("HeartNotification", go.transform);
        ui.livecounts = Label("LiveCounts", ui.heartNotification.transform);
        ui.heartPurchase = Make.Object("HeartPurchase", go.transform);
        ui.buyButton = Make.Button("RefillButton", ui.heartPurchase.transform, null, ui.BuyLife).gameObject;
        ui.costText = Label("Cost", ui.buyButton.transform);
        ui.FullLifeText = Make.Object("FullLifeText", go.transform);
        Dialogs.CloseButton(go.transform, text => ui.Close());

        GameObject coins = Make.Object("CoinUI", parent, false);
        ui.coinUi = coins.AddComponent<TweenMe>();
        Follow(Make.Text("Gems", coins.transform), () => ItemManager.Gems.ToString());
        return ui;
    }

    private static WelrinorText Label(string name, Transform parent)
    {
        return Make.Text(name, parent).gameObject.AddComponent<WelrinorText>();
    }

    /// <summary>Keeps a counter's text current, as the HUD counters of the scenes do.</summary>
    private static void Follow(Text label, Func<string> value)
    {
        Action update = () =>
        {
            if (label != null)
            {
                label.text = value();
            }
        };
        ItemManager.LifeChanged += update;
        ItemManager.GemsChanged += update;
        if (ItemManager.HasInstance)
        {
            update();
        }
    }
}
