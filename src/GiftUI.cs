using System.Collections.Generic;
using UnityEngine;
using Welrinor;

/// <summary>
/// Shows the gifts just given for a moment, and remembers which kinds of gift were already given once.
/// </summary>
public class GiftUI : WelrinorSingletonScene<GiftUI>
{
    public const float SHOW_TIME = 2.5f;
    const string PP_GIVEN = "GiftUI.given.";

    public GameObject panel;
    public WelrinorText giftText;

    /// <summary>
    /// True until a gift with this reason has been given.
    /// </summary>
    public static bool IsFirstGift(ReasonLabel reason)
    {
        return !WelrinorPlayerPrefs.GetBool(PP_GIVEN + reason, false);
    }

    internal static void MarkGiven(ReasonLabel reason)
    {
        WelrinorPlayerPrefs.SetBool(PP_GIVEN + reason, true);
    }

    public void GiveGifts(List<GiftManager.GiftReward> gifts)
    {
        WelrinorSingleton<GiftManager>.Instance.GiveGifts(gifts);
    }

    public void Show(List<GiftManager.GiftReward> gifts)
    {
        giftText.Set(string.Join("  ", gifts.ConvertAll(g => g.ToString())));
        panel.SetActive(true);
        LeanTween.cancel(gameObject);
        LeanTween.delayedCall(gameObject, SHOW_TIME, () => panel.SetActive(false));
    }
}
