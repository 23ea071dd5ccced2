using Welrinor;

/// <summary>
/// Sharing a recording earns a gift at most once a day.
/// </summary>
public class GiftSharingManager : WelrinorSingleton<GiftSharingManager>
{
    private const string EVENT_SHARE_GIFT = "GiftSharingManager.ShareGift";

    public bool CanAwardGift()
    {
        return WelrinorEventManager.Instance.IsReady(EVENT_SHARE_GIFT);
    }
}
