// Stand-in for the UniRate package (rating prompt): prompts until the rate page was opened for this version; the rate page is the store page, opened through Application.OpenURL.
using SA.Common.Pattern;
using UnityEngine;

public class UniRate : Singleton<UniRate>
{
    const string RatedVersionKey = "UniRate.RatedVersion";

    public string applicationVersion => Application.version;

    public bool ShouldPromptForRating() => PlayerPrefs.GetString(RatedVersionKey, "") != applicationVersion;

    // There is no native rating dialog here, so it answers false and the caller opens the rate page.
    public bool OpenNativeRatePage() => false;

    public void OpenRatePage()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
        PlayerPrefs.SetString(RatedVersionKey, applicationVersion);
    }
}
