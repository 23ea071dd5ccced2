/*
 * Keeps the player's highest reached level as HighScore, stored in ObscuredPrefs. Initialize reads
 * the stored value, unlocks levels up to it, and waits for the game-service player to connect. On
 * connection, if the fetch event is ready, it takes the larger of the local and leaderboard
 * values, saves it, and five seconds later fills in default scores for unplayed levels up to it.
 * SubmitScore only raises the value, and it submits to the leaderboard when connected.
 */
using System;
using System.Linq;
using System.Text;
using Welrinor;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ScoreManager : WelrinorSingleton<ScoreManager>
{
    #region EVENT_PP

    public const string HIGH_SCORE_PP = "HighScorePP";

    #endregion EVENT_PP

    #region EVENT_NAME

    private const string EVENT_HIGH_SCORE = "EventFetchScore";

    #endregion

    public int MAX_LEVELS
    {
        // Upper bound for the default-score loop in CheckLevelsAreUnlocked.
        get { return 5000; }
    }

    public long HighScore;

    public void Initialize()
    {
        ReadScore();

        WelrinorLog.Info("ScoreManager : Local HighScore = " + HighScore);

        CheckLevelsAreUnlocked(HighScore, false);

        UM_GameServiceManager.OnPlayerConnected -= GameServiceDataLoaded;
        UM_GameServiceManager.OnPlayerConnected += GameServiceDataLoaded;
    }

    public void GameServiceDataLoaded()
    {
        // Unsubscribes at once, so each Initialize leads to at most one cloud merge.
        UM_GameServiceManager.OnPlayerConnected -= GameServiceDataLoaded;
        if (WelrinorEventManager.Instance.IsReady(EVENT_HIGH_SCORE))
        {
            UM_Score score = UM_GameServiceManager.Instance.GetCurrentPlayerScore(GameServiceManager.SCORE_LEADERBOARD_ID, UM_TimeSpan.ALL_TIME);
            if (score != null)
            {
                long highScoreCloud = score.LongScore;
                WelrinorLog.Info("ScoreManager highScoreCloud = " + highScoreCloud);
                // Only raises the local value; a lower leaderboard score never replaces a higher
                // local one.
                if (HighScore < highScoreCloud)
                {
                    HighScore = highScoreCloud;
                }

                // Only runs when the leaderboard returned a score for the player.
                WelrinorEventManager.Instance.ResetRegisterEventHours(EVENT_HIGH_SCORE, 48);
            }

            SaveScores();

            LeanTween.delayedCall(gameObject, 5f,()=>{
                CheckLevelsAreUnlocked(HighScore, true);
            });
        }
    }

    public void SubmitScore(int score)
    {
        // Equal or lower scores are ignored, so nothing is saved or submitted for them.
        if (score > HighScore)
        {
            HighScore = score;

            SaveScores();

            if (LoginManager.Instance.IsConnected)
            {
                // Beta builds keep a score of 4900 or more locally but don't send it to the
                // leaderboard.
                if (AppVersionReader.Instance.IsBetaVersion() && score >= 4900)
                {
                    WelrinorLog.Warn("Not submitting Testing score : " + score);
                }
                else
                {
                    UM_GameServiceManager.Instance.SubmitScore(GameServiceManager.SCORE_LEADERBOARD_ID, score);
                }
            }
        }
    }

    public void ReadScore()
    {
        // Falls back to 0 when nothing has been stored yet.
        HighScore = ObscuredPrefs.GetLong(HIGH_SCORE_PP, 0);
    }


    public void SaveScores()
    {
        ObscuredPrefs.SetLong(HIGH_SCORE_PP, HighScore);
    }

    protected override void RefreshPause()
    {
        base.RefreshPause();

        // Reloads the stored value whenever the base class refreshes pause state.
        ReadScore();
    }

    public void CheckLevelsAreUnlocked(long levelNumber, bool setScore = false)
    {
        if (setScore)
        {
            StringBuilder sb = new StringBuilder();


            // Covers levels from 1 to levelNumber, stopping before MAX_LEVELS. For example,
            // levelNumber = 3 covers levels 1 to 3. Each of those levels with a stored score of 0
            // gets a random score between its one-star and two-star scores.
            for (int i = 1; i <= levelNumber && i < MAX_LEVELS; i++)
            {
                if (LevelPlayerPrefs.GetScore(i) == 0)
                {
                    sb.Append(i).Append(",");
                    LevelPlayerPrefs.SetScore(i, UnityEngine.Random.Range(LevelPlayerPrefs.GetScoreForStar(i, 1), LevelPlayerPrefs.GetScoreForStar(i, 2)));
                }
            }
            if (sb.Length > 0)
            {
                WelrinorLog.Warn("ScoreManager: Default setting score: " + sb.ToString());
            }
        }

        WelrinorLog.Warn("ScoreManager: Default setting score: " + levelNumber);
        // Runs whether or not setScore is true, so the unlock always follows HighScore, cast to
        // int.
        LevelPlayerPrefs.SetUnlock((int)levelNumber);
    }
}
