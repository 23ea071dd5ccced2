// Stand-in for the UniRate package (rating prompt): prompts until the rate page was opened for this version; records what it was asked.
using SA.Common.Pattern;
using UnityEngine;

public class UniRate : Singleton<UniRate>
{
    const string RatedVersionKey = "UniRate.RatedVersion";

    public int RatePageOpens { get; private set; }
    public int NativeRatePageRequests { get; private set; }

    public string applicationVersion => Application.version;

    public bool ShouldPromptForRating() => PlayerPrefs.GetString(RatedVersionKey, "") != applicationVersion;

    // There is no native rating dialog here, so it answers false and the caller opens the rate page.
    public bool OpenNativeRatePage()
    {
        NativeRatePageRequests++;
        return false;
    }

    public void OpenRatePage()
    {
        RatePageOpens++;
        PlayerPrefs.SetString(RatedVersionKey, applicationVersion);
    }
}
