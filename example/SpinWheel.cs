/*
 * Adds the spin-wheel parts of the map: a button with a rotating glow and a gift panel. It also
 * registers a factory that builds the wheel screen prefab under the key SpinWheelUI. The button
 * keeps the map canvas in its parent field. The prefab is a parentless root built active, with
 * private fields filled by name through Dialogs.Set.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>What the scenes and prefabs hold for issue 8's part of the game.</summary>
public static class SpinWheel
{
    public static void RegisterPrefabs()
    {
        Host.RegisterPrefab("SpinWheelUI", SpinWheelUIPrefab);
    }

    /// <summary>The map's spin-wheel button, with its turning glow, and the panel that shows gifts given.</summary>
    public static void AddToMap(Transform canvas)
    {
        var button = Make.Button("SpinWheelButton", canvas).gameObject.AddComponent<SpinWheelButton>();
        // The glow is an Image that also carries RotatingBackground, stored in the button's
        // private field by name.
        Dialogs.Set(button, "rotatingAnim", Make.Add<Image>("Glow", button.transform).gameObject.AddComponent<RotatingBackground>());
        button.parent = canvas;
        button.giftUI = Make.Add<GiftUI>("GiftUI", canvas);
        // The gift panel starts hidden, and the gift text lives under it, so it shows only when
        // the panel does.
        button.giftUI.panel = Make.Object("Gifts", button.giftUI.transform, false);
        button.giftUI.giftText = Text("GiftText", button.giftUI.panel.transform);
    }

    /// <summary>
    /// Each label is a UI Text with a WelrinorText added to the same object.
    /// </summary>
    private static WelrinorText Text(string name, Transform parent)
    {
        return Make.Text(name, parent).gameObject.AddComponent<WelrinorText>();
    }

    /// <summary>The wheel screen: the wheel and its Spin button, the buy button with its price, the free-spin countdown and Close.</summary>
    private static GameObject SpinWheelUIPrefab()
    {
        GameObject go = Make.Object("SpinWheelUI");
        var ui = go.AddComponent<SpinWheelUI>();
        Dialogs.Set(ui, "spinUITween", go.AddComponent<PlaneTweener>());
        ui.wheel = Make.Add<LuckyWheel>("LuckyWheel", go.transform);
        ui.wheel.wheel = Make.Add<Image>("Wheel", ui.wheel.transform).transform;
        ui.spinButton = Make.Button("SpinButton", ui.wheel.transform, "Spin now");
        ui.wheel.spinButton = ui.spinButton;
        // Make.Button with a label adds a child named "Text", which Find fetches here; a button
        // built without a label would have no such child, and Find would return null.
        ui.spinNowText = ui.spinButton.transform.Find("Text").gameObject.AddComponent<WelrinorText>();

        // Built without a label, so its price is shown only by the separate Price text under it.
        Button buy = Make.Button("BuySpinButton", go.transform, null, ui.BuySpinClicked);
        ui.buySpinButton = buy.gameObject.AddComponent<TweenMe>();
        ui.buySpinPrice = Text("Price", buy.transform);
        Dialogs.Set(ui, "coinUIObj", Make.Object("CoinUI", go.transform, false).AddComponent<TweenMe>());

        GameObject timer = Make.Object("FreeSpinTimer", go.transform);
        ui.nextFreeSpinText = Text("NextFreeSpin", timer.transform);
        ui.TimerText = Text("Timer", timer.transform);
        Dialogs.Set(ui, "spinWheelNotification", Make.Object("Notification", go.transform));
        ui.Progressbar = Make.Object("Progressbar", go.transform);

        // Close acts in two ways: a tap calls CloseSpinWheel, and the added WelrinorEscapeButton
        // covers the escape key.
        Button close = Make.Button("CloseButton", go.transform, "Close", ui.CloseSpinWheel);
        ui.close = close.gameObject.AddComponent<WelrinorEscapeButton>();
        return go;
    }
}
