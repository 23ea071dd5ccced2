using System;
using Welrinor;

/// <summary>
/// Stand-in for the ads service: hands on to the GoogleMobileAd stand-in, whose rewarded video is
/// always available and completes at once.
/// </summary>
public class AdvManager : WelrinorSingleton<AdvManager>
{
    /// <summary>The player's ad-value tier as the ad network rates it; 0 without a network.</summary>
    public float GlobalTierValue
    {
        get { return 0f; }
    }

    public bool HasRewardedVideo(bool requestIfMissing)
    {
        if (!GoogleMobileAd.IsRewardedVideoReady && requestIfMissing)
        {
            GoogleMobileAd.LoadRewardedVideo();
        }
        return GoogleMobileAd.IsRewardedVideoReady;
    }

    /// <summary>onRewarded runs when the video grants its reward, not when it is closed early.</summary>
    public void ShowRewardedVideo(Action onRewarded = null)
    {
        Action<string, int> rewarded = (type, amount) =>
        {
            if (onRewarded != null)
            {
                onRewarded();
            }
        };
        Action closed = null;
        closed = () =>
        {
            GoogleMobileAd.OnRewarded -= rewarded;
            GoogleMobileAd.OnRewardedVideoAdClosed -= closed;
        };
        GoogleMobileAd.OnRewarded += rewarded;
        GoogleMobileAd.OnRewardedVideoAdClosed += closed;
        GoogleMobileAd.ShowRewardedVideo();
    }
}
