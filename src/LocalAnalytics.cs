using UnityEngine;
using Welrinor;

/// <summary>
/// What the game knows about the player on this device: how many times it was started (saved) and
/// how many dollars were spent in purchases.
/// </summary>
public class LocalAnalytics : WelrinorSingleton<LocalAnalytics>
{
    private const string PP_SESSIONS = "LocalAnalytics.Sessions";
    private const string PP_DOLLARS = "LocalAnalytics.Dollars";

    /// <summary>Counts this start.</summary>
    public override void Initialize()
    {
        PlayerPrefs.SetInt(PP_SESSIONS, PlayerPrefs.GetInt(PP_SESSIONS, 0) + 1);
        PlayerPrefs.Save();
    }

    /// <summary>True while the game has been started at most maxSessions times.</summary>
    public bool IsNewFreshUser(int maxSessions)
    {
        return PlayerPrefs.GetInt(PP_SESSIONS, 0) <= maxSessions;
    }

    public float GetDollarsInAppPurchase()
    {
        return PlayerPrefs.GetFloat(PP_DOLLARS, 0f);
    }
}
