// Stands in for the device's screenshot sharing: a tap records what would be shared.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>
/// Shares a screenshot of the game with the sharing text. The shared texts are kept in Shared.
/// </summary>
public class ShareScreenshotButton : WelrinorButtonBase
{
    public static readonly List<string> Shared = new List<string>();

    public Sprite shareSprite;

    protected new void OnEnable()
    {
        base.OnEnable();
        SetImage();
    }

    /// <summary>Shows the share icon on the button.</summary>
    protected void SetImage()
    {
        GetComponent<Image>().sprite = shareSprite;
    }

    protected override void OnClick()
    {
        base.OnClick();
        Shared.Add(Communicator.GetSharingText());
    }
}
