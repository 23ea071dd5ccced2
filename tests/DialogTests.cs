/*
 * Tests WelrinorDialog and its related UI: button presses, the close button, the auto-closing exit
 * dialog, the back key, stacked blockable canvases and the ComingSoonButton guard against double
 * taps. xUnit builds a new instance of the class for each test, so every test starts the game
 * again in the constructor and gets a fresh reported list. That list collects the button text of
 * every dialog closed through the static Closed event. "dialog == null" uses Unity's null check,
 * which is true once the object has been destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

public class DialogTests : World
{
    private readonly List<string> reported = new List<string>();

    public DialogTests()
    {
        StartGame();
        WelrinorDialog.Closed += (text, button) => reported.Add(button);
    }

    private static void Tap(Component component)
    {
        // Taps by the component's GameObject name, for buttons that have no fixed name of their
        // own.
        Assert.True(GameHost.Tap(component.name));
    }

    [Fact]
    public void DialogReportsThePressedButtonAndCloses()
    {
        WelrinorDialogUI dialog = WelrinorDialog.Instance.Show("Text", "Title", new[] { "Yes", "No" });
        string closed = null;
        dialog.SubscribeClosed(text => closed = text);
        // Half a second lets the dialog finish opening before it is tapped.
        Host.Run(0.5f);

        Assert.True(GameHost.Tap("No"));

        Assert.Equal("No", closed);
        // Both the dialog's own callback and the static event report the pressed button's text.
        Assert.Equal(new[] { "No" }, reported);
        Assert.True(dialog == null);
    }

    [Fact]
    public void CloseButtonReportsAnEmptyText()
    {
        WelrinorDialogUI dialog = WelrinorDialog.Instance.Show("Text");
        Host.Run(0.5f);
        Tap(dialog.closeButton);
        // Closing with the close button reports an empty string, not a button name.
        Assert.Equal(new[] { "" }, reported);
        Assert.True(dialog == null);
    }

    [Fact]
    public void ExitDialogAutoClosePressesItsButtonAfterItsDuration()
    {
        WelrinorExitDialogUI dialog = WelrinorDialog.Instance.ShowExitDialog("Quit?", "", "Yes", "No", autoClose: true, duration: 3f, pressedButtonText: "Yes");
        Host.Run(2.5f);
        // Duration 3: nothing is reported at 2.5 s, "Yes" is reported by 3.5 s, and the dialog is
        // destroyed by 4 s.
        Assert.Empty(reported);
        Host.Run(1f);
        Assert.Equal(new[] { "Yes" }, reported);
        Host.Run(0.5f);
        Assert.True(dialog == null);
    }

    [Fact]
    public void BackKeyPressesTheTopEscapeButtonUnlessDisabled()
    {
        WelrinorDialogUI first = WelrinorDialog.Instance.Show("First");
        WelrinorDialogUI second = WelrinorDialog.Instance.Show("Second");
        Host.Run(0.5f);

        GameHost.Back();
        // Back closes the dialog shown last and leaves the first one open.
        Assert.True(second == null);
        Assert.True(first != null);

        var blocker = new GameObject("Blocker").AddComponent<DisableWelrinorEscape>();
        // While any DisableWelrinorEscape exists, the back key does nothing.
        GameHost.Back();
        Assert.True(first != null);

        Object.Destroy(blocker.gameObject);
        // Unity's Destroy takes effect at the end of the frame, so one frame has to pass before
        // back works again.
        Host.Frame();
        GameHost.Back();
        Assert.True(first == null);
        // Both dialogs were closed through their escape button, so each one reported an empty
        // string.
        Assert.Equal(new[] { "", "" }, reported);
    }

    [Fact]
    public void BlockableCanvasesStackAndRestoreWhenTheTopCloses()
    {
        WelrinorBlockableCanvas NewCanvas(string name, int order)
        {
            var go = new GameObject(name);
            go.AddComponent<Canvas>().sortingOrder = order;
            return go.AddComponent<WelrinorBlockableCanvas>();
        }
        WelrinorBlockableCanvas lower = NewCanvas("Lower", 3), upper = NewCanvas("Upper", 7);

        lower.Show();
        upper.Show();
        Assert.True(upper.GetComponent<Canvas>().sortingOrder > lower.GetComponent<Canvas>().sortingOrder);
        // While the upper canvas is shown, the lower canvas stops taking input.
        Assert.False(lower.GetComponent<GraphicRaycaster>().enabled);
        Assert.True(upper.GetComponent<GraphicRaycaster>().enabled);

        upper.Hide();
        // Hiding the upper canvas keeps its own sorting order of 7, turns off its input and gives
        // input back to the lower canvas.
        Assert.Equal(7, upper.GetComponent<Canvas>().sortingOrder);
        Assert.False(upper.GetComponent<GraphicRaycaster>().enabled);
        Assert.True(lower.GetComponent<GraphicRaycaster>().enabled);
    }

    [Fact]
    public void ComingSoonTapIsLockedOutAgainstADoubleTap()
    {
        // The unlocked level is set above the levels used elsewhere before the button is created.
        LevelPlayerPrefs.SetUnlock(5000);
        var button = Make.Button("ComingSoon", null).gameObject.AddComponent<ComingSoonButton>();
        Button uiButton = button.GetComponent<Button>();

        uiButton.onClick.Invoke();
        // A click makes the button non-interactable straight away, so a second tap in the same
        // moment does nothing.
        Assert.False(uiButton.IsInteractable());
        Host.Run(0.6f);
        Assert.True(uiButton.IsInteractable());
        // Exactly one dialog exists after the single click.
        Assert.Single(Object.FindObjectsOfType<WelrinorDialogUI>());
    }
}
