using System;
using Welrinor;

/// <summary>
/// The game's remote settings. No server is asked, so they keep the defaults below.
/// </summary>
public class ConfigDownloader : WelrinorSingleton<ConfigDownloader>
{
    public class Setting
    {
        /// <summary>When new levels come out; in the past (the default) when none are announced.</summary>
        public DateTime NewLevelsTime = DateTime.MinValue;
        /// <summary>Levels from which a rewarded video is offered for a life, a continue or a pre-level boost.</summary>
        public int VideoLevelLife = UnlockManager.AD_LEVEL;
        public int VideoLevelContinue = UnlockManager.REWARDED_VIDEO_BUTTON_LEVEL;
        public int VideoLevelPreBoost = UnlockManager.REWARDED_VIDEO_BUTTON_LEVEL;
    }

    public class Config
    {
        public Setting setting = new Setting();
    }

    public Config config = new Config();
}
