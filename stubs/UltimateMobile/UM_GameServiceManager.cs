// Stand-in for Ultimate Mobile's game services (leaderboards, achievements): the player's best scores and unlocked achievements are kept in PlayerPrefs, as the service would keep them; the screens asked for are recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using SA.Common.Pattern;
using UnityEngine;

public class UM_GameServiceManager : Singleton<UM_GameServiceManager>
{
    const string ScoreKey = "UM_Score.";
    const string AchievementKey = "UM_Achievement.";

    public static event Action OnPlayerConnected = delegate { };

    // "Achievements", "Leaderboards" or "Leaderboard:<id>", in the order asked.
    public readonly List<string> ShownScreens = new List<string>();
    public readonly List<string> RevealedAchievements = new List<string>();

    public bool IsConnected { get; private set; }

    public void Connect()
    {
        IsConnected = true;
        OnPlayerConnected();
    }

    // The leaderboard keeps the best score submitted.
    public void SubmitScore(string leaderboardId, long score)
    {
        UM_Score best = GetCurrentPlayerScore(leaderboardId, UM_TimeSpan.ALL_TIME);
        if (best == null || score > best.LongScore)
        {
            PlayerPrefs.SetString(ScoreKey + leaderboardId, score.ToString(CultureInfo.InvariantCulture));
        }
    }

    // Null until a score was submitted to that leaderboard.
    public UM_Score GetCurrentPlayerScore(string leaderboardId, UM_TimeSpan timeSpan)
    {
        string stored = PlayerPrefs.GetString(ScoreKey + leaderboardId, "");
        return stored.Length > 0 ? new UM_Score(long.Parse(stored, CultureInfo.InvariantCulture)) : null;
    }

    public void UnlockAchievement(string id) => PlayerPrefs.SetFloat(AchievementKey + id, 100f);

    public void RevealAchievement(string id) => RevealedAchievements.Add(id);

    // Percent, 0 to 100.
    public float GetAchievementProgress(string id) => PlayerPrefs.GetFloat(AchievementKey + id, 0f);

    public void ShowAchievementsUI() => ShownScreens.Add("Achievements");

    public void ShowLeaderBoardsUI() => ShownScreens.Add("Leaderboards");

    public void ShowLeaderBoardUI(string leaderboardId) => ShownScreens.Add("Leaderboard:" + leaderboardId);
}
