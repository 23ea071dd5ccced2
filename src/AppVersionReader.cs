using Welrinor;
using System;
using UnityEngine;

public class AppVersionReader : WelrinorSingleton<AppVersionReader>
{
    private class AppVersionInfo
    {
        public string MinimumVersionRequired;
        public string LatestGameVersion;
    }

    private enum AppVersionFields
    {
        GameId = 0,
        Platform = 1,
        MinimumVersion = 2,
        LatestVersion = 3
    }

    private bool IsFutureVersion = false;

    public bool ForceUpdateRequired { get; private set; }

    public bool UpdateAvailable { get; private set; }

    private const int LOAD_REFRESH_HOURS = 12;
    private const string CLOUD_PATH = @"https://data.example/global/appversion.csv";
    private const string PP_KEY_APP_VERSION_CSV = "AppVersionReader.AppVersionKey";
    private const string EVENT_LOAD_APPVERSION_CSV = "AppVersionReader.EVENT_LOAD_APPVERSION_CSV";

    public bool IsBetaVersion()
    {
        return false;
    }

    public void Initialize()
    {
        var json = WelrinorJsonConvert.DeserializeObscuredPrefs<AppVersionInfo>(PP_KEY_APP_VERSION_CSV);
        if (json != null)
        {
            SetUpdateInfo(json);
        }
        RefreshPause();
    }

    protected override void RefreshPause()
    {
        base.RefreshPause();
        bool load = WelrinorEventManager.Instance.IsReady(EVENT_LOAD_APPVERSION_CSV);
        if (load == true)
        {
            DownloadText.Instance.Download(CLOUD_PATH, FileDownloaded, true);
        }
    }

    private string GetMyPlatform()
    {
#if UNITY_WEBGL
        return "Browser";
#elif UNITY_ANDROID
        return "Android";
#elif UNITY_IOS
        return "iOS";
#else
        return "Unknow";
#endif
    }

    private string GetMyGameId()
    {
        return Welrinor.Mogas.Mogas.Instance.GameId;
    }
    
    private void FileDownloaded(string fileText)
    {
        if (!string.IsNullOrEmpty(fileText))
        {
            WelrinorEventManager.Instance.ResetRegisterEventHours(EVENT_LOAD_APPVERSION_CSV, LOAD_REFRESH_HOURS);
            var appVersionData = ParseAppVersionCsv(fileText);
            if (appVersionData != null)
            {
                Debug.LogWarning("App Update Info Downloaded = " + WelrinorJsonConvert.Serialize(appVersionData));
                SetUpdateInfo(appVersionData);
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(PP_KEY_APP_VERSION_CSV, WelrinorJsonConvert.Serialize(appVersionData));
            }                    
        }  
    }

    private AppVersionInfo ParseAppVersionCsv(string input)
    {
        try
        {
            var rows = input.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            int zeroIndex = 0;
            if (rows.Length > 0 && rows[0].StartsWith("GameId", StringComparison.OrdinalIgnoreCase)) //has header
            {
                zeroIndex++;
            }
            var rowCount = rows.Length - zeroIndex;
            for (int i = 0; i < rowCount; ++i)
            {
                var row = rows[i + zeroIndex];
                var splitted = row.Split(new char[] { '\t', ',', ' ' });
                if (splitted.Length <= (int)AppVersionFields.LatestVersion) continue;
                string gameId = string.Empty;
                string platform = string.Empty;
                if (!string.IsNullOrEmpty(splitted[(int)AppVersionFields.GameId]))
                {
                    gameId = splitted[(int)AppVersionFields.GameId];
                }
                if (!string.IsNullOrEmpty(splitted[(int)AppVersionFields.Platform]))
                {
                    platform = splitted[(int)AppVersionFields.Platform];
                }
                if (!string.IsNullOrEmpty(gameId) && !string.IsNullOrEmpty(platform))
                {
                    if (string.Equals(gameId,GetMyGameId(),StringComparison.OrdinalIgnoreCase) && string.Equals(platform,GetMyPlatform(),StringComparison.OrdinalIgnoreCase))
                    {
                        return new AppVersionInfo()
                        {
                            MinimumVersionRequired = splitted[(int)AppVersionFields.MinimumVersion],
                            LatestGameVersion = splitted[(int)AppVersionFields.LatestVersion]
                        };
                    }
                    
                }
            }            
        }
        catch (Exception exc)
        {
            Debug.LogError("Invalid AppVersion csv : " + exc.Message);
            return null;
        }    
        return null;
    }

    private void SetUpdateInfo(AppVersionInfo appVersionData)
    {
        string appVersion = UniRate.Instance.applicationVersion;
        UpdateAvailable = IsLessThan(appVersion, appVersionData.LatestGameVersion);
        ForceUpdateRequired = IsLessThan(appVersion, appVersionData.MinimumVersionRequired);
        IsFutureVersion = IsLessThan(appVersionData.LatestGameVersion, appVersion);
    }

    /// <summary>
    /// validate whether the current version &lt; targetversion
    /// </summary>
    private bool IsLessThan(string current, string target)
    {
        try
        {
            if (!string.IsNullOrEmpty(current) && !string.IsNullOrEmpty(target))
            {
                var currentVersion = new Version(current);
                var targetVersion = new Version(target);
                return currentVersion.CompareTo(targetVersion) < 0;
            }
        }
        catch (Exception)
        {
            WelrinorLog.Error("Invalid version :" + current + " , " + target);
        }
        return false;
    } 
}
