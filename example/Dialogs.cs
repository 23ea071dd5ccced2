/*
 * Builds the dialog prefabs and the manager that shows them. RegisterPrefabs has to run before
 * AddManager, which fetches each prefab by its registered name and keeps its UI component. Every
 * dialog is a panel with a PlaneTweener; shared helpers make dialog buttons whose label is the
 * text they report and close buttons that report an empty string, and Set writes serialized
 * private fields by reflection for the other builders as well.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Welrinor;

/// <summary>The dialog prefabs and the dialog manager of scene 0, as the project holds them.</summary>
public static class Dialogs
{
    public static void RegisterPrefabs()
    {
        Host.RegisterPrefab("Dialogs/DialogButton", () => DialogButton("DialogButton", null).gameObject);
        Host.RegisterPrefab("Dialogs/Dialog", DialogPrefab);
        Host.RegisterPrefab("Dialogs/ExitDialog", ExitDialogPrefab);
        Host.RegisterPrefab("Dialogs/BuyDialog", BuyDialogPrefab);
        Host.RegisterPrefab("Dialogs/PackDialog", PackDialogPrefab);
    }

    /// <summary>The manager that opens every dialog under its own canvas; lives across scenes.</summary>
    public static void AddManager()
    {
        var dialog = Make.Add<WelrinorDialog>("WelrinorDialog");
        // Order 50 puts the dialogs above a canvas of lower order, such as the tutorial overlay's
        // 45, and GameHost.Show, which sorts canvases by this order, lists them last.
        dialog.gameObject.AddComponent<Canvas>().sortingOrder = 50;
        dialog.dialogUIPrefab = Host.GetPrefab("Dialogs/Dialog").GetComponent<WelrinorDialogUI>();
        dialog.dialogExitPrefab = Host.GetPrefab("Dialogs/ExitDialog").GetComponent<WelrinorExitDialogUI>();
        dialog.dialogBuyUIPrefab = Host.GetPrefab("Dialogs/BuyDialog").GetComponent<WelrinorBuyDialogUI>();
        dialog.dialogPackUIPrefab = Host.GetPrefab("Dialogs/PackDialog").GetComponent<WelrinorPackDialogUI>();
    }

    /// <summary>A dialog button: its label is the text it reports.</summary>
    public static WelrinorDialogButton DialogButton(string name, Transform parent)
    {
        var button = Make.Button(name, parent).gameObject.AddComponent<WelrinorDialogButton>();
        // The label sits on the button's own object, where GameHost's Label finds it through
        // GetComponentInChildren, so Tap can pick a dialog button by its text.
        button.myText = button.gameObject.AddComponent<TextMeshProUGUI>();
        return button;
    }

    /// <summary>The close button: the back key presses it, and it reports an empty text.</summary>
    public static Button CloseButton(Transform parent, Action<string> clicked)
    {
        // No label text; a click reports an empty string to the caller.
        Button close = Make.Button("CloseButton", parent, null, () => clicked(""));
        close.gameObject.AddComponent<WelrinorEscapeButton>();
        return close;
    }

    private static GameObject Panel(string name)
    {
        GameObject go = Make.Object(name);
        go.AddComponent<PlaneTweener>();
        return go;
    }

    private static GameObject DialogPrefab()
    {
        GameObject go = Panel("Dialog");
        var ui = go.AddComponent<WelrinorDialogUI>();
        ui.Button = Host.GetPrefab("Dialogs/DialogButton");
        // Button keeps the prefab object and buttonPrefab the component on that same object.
        ui.buttonPrefab = ui.Button.GetComponent<WelrinorDialogButton>();
        ui.buttonParent = Make.Object("Buttons", go.transform).transform;
        ui.closeButton = CloseButton(go.transform, ui.ButtonClicked);
        return go;
    }

    private static GameObject ExitDialogPrefab()
    {
        GameObject go = Panel("ExitDialog");
        var ui = go.AddComponent<WelrinorExitDialogUI>();
        ui.buttonParent = Make.Object("Buttons", go.transform).transform;
        Set(ui, "button1", DialogButton("Button1", ui.buttonParent));
        Set(ui, "button2", DialogButton("Button2", ui.buttonParent));
        ui.closeButton = CloseButton(go.transform, ui.ButtonClicked);
        // btnClose is the same object as closeButton.
        Set(ui, "btnClose", ui.closeButton.gameObject);
        return go;
    }

    private static GameObject BuyDialogPrefab()
    {
        GameObject go = Panel("BuyDialog");
        var ui = go.AddComponent<WelrinorBuyDialogUI>();
        ui.buyButton = DialogButton("BuyButton", go.transform);
        CloseButton(go.transform, text => ui.ClosePressed());
        return go;
    }

    private static GameObject PackDialogPrefab()
    {
        GameObject go = Panel("PackDialog");
        var ui = go.AddComponent<WelrinorPackDialogUI>();
        // The pack dialog gets no close button.
        ui.buyButton = DialogButton("BuyButton", go.transform);
        return go;
    }

    /// <summary>Sets a [SerializeField] private field, as the scene file does.</summary>
    public static void Set(object target, string field, object value)
    {
        // Private fields declared on a base class are not found, and an unknown name makes
        // GetField return null so SetValue throws; a value of the wrong type throws too.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
            .SetValue(target, value);
    }
}
