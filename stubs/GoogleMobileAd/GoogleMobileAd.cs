// Stand-in for the Google Mobile Ad plugin (ads service): a rewarded video is always loaded and, when shown, rewards and closes at once.
using System;

public static class GoogleMobileAd
{
    public static event Action OnRewardedVideoLoaded = delegate { };
    public static event Action OnRewardedVideoAdOpened = delegate { };
    public static event Action<string, int> OnRewarded = delegate { };
    public static event Action OnRewardedVideoAdClosed = delegate { };

    public static bool IsRewardedVideoReady => true;

    public static int RewardedVideosShown { get; private set; }

    public static void LoadRewardedVideo()
    {
        OnRewardedVideoLoaded();
    }

    public static void ShowRewardedVideo()
    {
        RewardedVideosShown++;
        OnRewardedVideoAdOpened();
        OnRewarded("RewardedVideo", 1);
        OnRewardedVideoAdClosed();
    }
}
