using System;
using Welrinor;

/// <summary>
/// Stand-in for the ads service: no ad network is reachable on this machine, so no rewarded
/// video is ever available and a reward is never granted.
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
        return false;
    }

    /// <summary>onRewarded would run after a watched video; with no video it never runs.</summary>
    public void ShowRewardedVideo(Action onRewarded = null)
    {
    }
}
