/*
 * Wraps the UM_GameServiceManager calls for leaderboards and achievements, and keeps their ids and
 * unlock thresholds as constants. Each Show method first goes through PromptConnect, which starts
 * a LoginManager connection and skips the UI when the player isn't connected yet. ReportRich and
 * ReportAllLevelAchievements run a chain of SubmitAchievement calls joined with ||. Each call
 * compares the reported value with one threshold, unlocks that achievement if its progress is
 * still below 100, and reveals the next achievement in the chain. Because || stops at the first
 * true result, at most one achievement is unlocked per report call.
 */
using Welrinor;
using Google2u;
using SA.Common.Pattern;

public class GameServiceManager : WelrinorSingleton<GameServiceManager>
{
    /// <summary>
    /// Leaderboard ids passed to ShowLeaderBoardUI; ScoreManager also uses SCORE_LEADERBOARD_ID to
    /// submit and fetch the player's best level.
    /// </summary>
    public const string SCORE_LEADERBOARD_ID = "LevelScore";
    public const string NEVERLAND_SCORE_LEADERBOARD_ID = "NeverlandScore";
    public const string NEVERLAND_TIME_LEADERBOARD_ID = "NeverlandSurvivalTime";
    public const string NEVERLAND_KEY_LEADERBOARD_ID = "NeverlandKey";

    public class AchievementIds {
        
        public const string HOME = "Home";
        public const string FARM = "Farm";
        public const string TOWN = "Town";
        public const string LANDROCKHILLS = "LandRockHills";
        public const string FLOATINGCLOUDHOUSE = "FloatingCloudHouse";
        public const string FOREST = "Forest";
        public const string DESERTHOUSE = "DesertHouse";
        public const string BEACH = "Beach";
        public const string FLOATINGHOUSE = "FloatingWaterHouse";
        public const string ICELAND = "IceLand";
        public const string RICH = "Rich";
        public const string RICHER = "Richer";
        public const string RICHEST = "Richest";
        public const string DUCKHUNT = "DuckHunt";
        public const string ROADTOGLORY = "RoadtoGlory";
        public const string SILVERLINE = "SilverLine";
        public const string BRONZECROWN = "BronzeCrown";
        public const string GLOBALCHAMP = "GlobalChamp";
        public const string SHININGKNIGHT = "ShiningKnight";
        public const string CROWNJEWEL = "CrownJewel";
        public const string HIGHROLLER = "HighRoller";
        public const string RICHERTHANTHERICHEST = "RicherThanTheRichest";
        public const string KEYMASTER = "KeyMaster";
        public const string KEYCOLLECTOR = "KeyCollector";
        public const string KEYSIGNATURE = "KeySignature";
        public const string TIMETRAVLLER = "TimeTraveller";
        public const string TIMETRACKER = "TimeTracker";
        public const string JUSTINTIME = "JustInTime";
         
         
        public const string ACHIEVEMENT_FB_ID = "Facebook";
    }

    /// <summary>
    /// Unlock thresholds, checked with &gt;= in SubmitAchievement: the place values are compared
    /// with a level number and the RICH values with a gem count. They are not listed in the order
    /// the level chain tests them.
    /// </summary>
    public class AchievementValues
    {

        public const int HOME = 15;
        public const int LANDROCKHILLS = 73;
        public const int DESERTHOUSE = 130;
        public const int ICELAND = 190;
        public const int FARM = 235;
        public const int FLOATINGCLOUDHOUSE = 290;
        public const int BEACH = 356;
        public const int TOWN = 443;
        public const int FOREST = 505;
        public const int FLOATINGWATERHOUSE = 578;

        public const int RICH = 200;
        public const int RICHER = 500;
        public const int RICHEST = 5000;
    }

    public void Initialize()
    {
    }


    public void ShowLeaderboardsUI()
    {
        
        // When not connected, PromptConnect starts a connection and this call opens nothing, so
        // the player has to ask again once connected.
        if (PromptConnect()) {
            UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
        }
    }


    public void ShowLeaderboardHighScoreUI()
    {

        if (PromptConnect())
        {
            UM_GameServiceManager.Instance.ShowLeaderBoardUI(SCORE_LEADERBOARD_ID);
        }
    }

    public void ShowNeverlandScoreLeaderboard()
    {

        if (PromptConnect())
        {
            UM_GameServiceManager.Instance.ShowLeaderBoardUI(NEVERLAND_SCORE_LEADERBOARD_ID);
        }
    }

    public void ShowNeverlandTimeLeaderboard()
    {

        if (PromptConnect())
        {
            UM_GameServiceManager.Instance.ShowLeaderBoardUI(NEVERLAND_TIME_LEADERBOARD_ID);
        }
    }

    public void ShowNeverlandKeyLeaderboard()
    {

        if (PromptConnect())
        {
            UM_GameServiceManager.Instance.ShowLeaderBoardUI(NEVERLAND_KEY_LEADERBOARD_ID);
        }
    }

    public void ShowAchievementUI()
    {
        if (PromptConnect())
        {
            UM_GameServiceManager.Instance.ShowAchievementsUI();
        }
    }


    public bool ReportRich(int gems)
    {
        // Checked up front so no game-service call is made while offline; Check repeats the test
        // for each achievement.
        if (!LoginManager.Instance.IsConnected)
        {
            return false;
        }

        // Example with gems = 600: if RICH is still below 100 progress, RICH is unlocked, RICHER
        // is revealed and the chain stops there. If RICH is already complete, RICHER (600 >= 500)
        // is unlocked on this call instead.
        return SubmitAchievement(gems, AchievementValues.RICH, AchievementIds.RICH, AchievementIds.RICHER) ||
            SubmitAchievement(gems, AchievementValues.RICHER, AchievementIds.RICHER, AchievementIds.RICHEST) ||
            SubmitAchievement(gems, AchievementValues.RICHEST, AchievementIds.RICHEST);
    }


    public bool ReportAllLevelAchievements(int level)
    {
        if (!LoginManager.Instance.IsConnected)
        {
            return false;
        }

        // The chain runs HOME, FARM, TOWN, LANDROCKHILLS and so on, whatever the thresholds are.
        // With level = 300 and HOME already complete, FARM (235) is the first to pass, so FARM is
        // unlocked and TOWN revealed. The next call moves one step further.
        return SubmitAchievement(level, AchievementValues.HOME, AchievementIds.HOME, AchievementIds.FARM) ||
        SubmitAchievement(level, AchievementValues.FARM, AchievementIds.FARM, AchievementIds.TOWN) ||
        SubmitAchievement(level, AchievementValues.TOWN, AchievementIds.TOWN, AchievementIds.LANDROCKHILLS) ||
        SubmitAchievement(level, AchievementValues.LANDROCKHILLS, AchievementIds.LANDROCKHILLS, AchievementIds.FLOATINGCLOUDHOUSE) ||
        SubmitAchievement(level, AchievementValues.FLOATINGCLOUDHOUSE, AchievementIds.FLOATINGCLOUDHOUSE, AchievementIds.FOREST) ||
        SubmitAchievement(level, AchievementValues.FOREST, AchievementIds.FOREST, AchievementIds.DESERTHOUSE) ||
        SubmitAchievement(level, AchievementValues.DESERTHOUSE, AchievementIds.DESERTHOUSE, AchievementIds.BEACH) ||
        SubmitAchievement(level, AchievementValues.BEACH, AchievementIds.BEACH, AchievementIds.FLOATINGHOUSE) ||
        SubmitAchievement(level, AchievementValues.FLOATINGWATERHOUSE, AchievementIds.FLOATINGHOUSE, AchievementIds.ICELAND) ||
        SubmitAchievement(level, AchievementValues.ICELAND, AchievementIds.ICELAND);

    }

    /// <summary>
    /// Returns true only when it unlocked achId, and that true ends the caller's chain. nextId is
    /// optional, and a null or empty value skips the reveal, as for the last step of each chain.
    /// </summary>
    private bool SubmitAchievement(int value, int achValue, string achId, string nextId = null)
    {
        if (value >= achValue && Check(achId))
        {
            UM_GameServiceManager.Instance.UnlockAchievement(achId);
            if (!string.IsNullOrEmpty(nextId))
            {
                UM_GameServiceManager.Instance.RevealAchievement(nextId);
            }
            return true;
        }
        return false;
    }

    private bool Check(string id)
    {
        if (!LoginManager.Instance.IsConnected)
            return false;
        // A progress of 100 counts as already complete, so an achievement that is already unlocked
        // is never sent again and the chain moves past it.
        return UM_GameServiceManager.Instance.GetAchievementProgress(id) < 100f;
    }

    private bool PromptConnect()
    {

        if (!LoginManager.Instance.IsConnected){

            // Only starts the connection; the caller gets false for this call, whatever the
            // outcome of the connection.
            LoginManager.Instance.Connect();

            return false;
        }
        return true;
    }

}
