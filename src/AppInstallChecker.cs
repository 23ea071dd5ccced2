using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Welrinor;

/// <summary>
/// Knows the studio's other apps (from the cross-promotion list on the server, kept for the next
/// start), picks the one to promote and counts how often each promo image was seen.
/// </summary>
public class AppInstallChecker : WelrinorSingleton<AppInstallChecker>
{
    public const string APPS_URL = Communicator.CROSS_PROMO_FOLDER_PATH + "apps.json";
    private const string PP_APPS = "AppInstallChecker.Apps";
    private const string PP_VIEWED = "AppInstallChecker.Viewed";

    private List<PromoApp> apps = new List<PromoApp>();
    private Dictionary<string, int> viewed = new Dictionary<string, int>();

    public override void Initialize()
    {
        apps = WelrinorJsonConvert.DeserializeObject<List<PromoApp>>(PlayerPrefs.GetString(PP_APPS, null)) ?? apps;
        viewed = WelrinorJsonConvert.DeserializeObject<Dictionary<string, int>>(PlayerPrefs.GetString(PP_VIEWED, null)) ?? viewed;
        DownloadText.Instance.Download(APPS_URL, AppsDownloaded, true);
    }

    private void AppsDownloaded(string json)
    {
        List<PromoApp> list = string.IsNullOrEmpty(json) ? null : WelrinorJsonConvert.DeserializeObject<List<PromoApp>>(json);
        if (list != null)
        {
            apps = list;
            PlayerPrefs.SetString(PP_APPS, json);
        }
    }

    /// <summary>
    /// The least-seen app that is not installed; no app but this game counts as installed here,
    /// as the device's app list cannot be read.
    /// </summary>
    public PromoApp GetAppToPromote()
    {
        return apps.Where(a => a.package != Communicator.PACKAGE)
            .OrderBy(a => (a.iconUrls ?? new string[0]).Concat(a.interstitialUrls ?? new string[0]).Sum(ViewCount))
            .FirstOrDefault();
    }

    /// <summary>The least-seen of the URLs (the first on a tie), or null for none.</summary>
    public string GetLowestViewed(string[] urls)
    {
        return urls == null ? null : urls.OrderBy(ViewCount).FirstOrDefault();
    }

    public void Viewed(string url)
    {
        viewed[url] = ViewCount(url) + 1;
        PlayerPrefs.SetString(PP_VIEWED, WelrinorJsonConvert.Serialize(viewed));
    }

    private int ViewCount(string url)
    {
        int count;
        return viewed.TryGetValue(url, out count) ? count : 0;
    }
}
