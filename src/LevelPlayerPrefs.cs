using System;
using UnityEngine;

/// <summary>
/// The player's progress on the map, kept in PlayerPrefs: the highest unlocked level and each
/// level's best score and stars.
/// </summary>
public static class LevelPlayerPrefs
{
    private const string MAX_UNLOCKED_KEY = "MaxUnlockedLevel";
    private const string SCORE_KEY = "LevelScore_";
    private const string STAR_KEY = "LevelStar_";

    /// <summary>Raised when a level earns more stars.</summary>
    public static Action StarUpdate = delegate { };

    public static int GetMaxUnlockedLevel()
    {
        return PlayerPrefs.GetInt(MAX_UNLOCKED_KEY, 0);
    }

    /// <summary>Unlocks every level up to this one; a lower level changes nothing.</summary>
    public static void SetUnlock(int level)
    {
        if (level > GetMaxUnlockedLevel())
        {
            PlayerPrefs.SetInt(MAX_UNLOCKED_KEY, level);
        }
    }

    public static int GetScore(int level)
    {
        return PlayerPrefs.GetInt(SCORE_KEY + level, 0);
    }

    public static int GetStar(int level)
    {
        return PlayerPrefs.GetInt(STAR_KEY + level, 0);
    }

    /// <summary>The score that earns the given star (1 to 3) on a level, from the level config.</summary>
    public static int GetScoreForStar(int level, int star)
    {
        GlobalData.LevelConfigData data = GlobalData.LevelConfigDataMap[level];
        return star == 1 ? data.StarOneScore : star == 2 ? data.StarTwoScore : data.StarThreeScore;
    }

    /// <summary>
    /// Keeps the level's best score and the stars it earns; more stars raise StarUpdate.
    /// </summary>
    public static void SetScore(int level, int score)
    {
        if (score <= GetScore(level))
        {
            return;
        }
        PlayerPrefs.SetInt(SCORE_KEY + level, score);
        int stars = 0;
        while (stars < 3 && score >= GetScoreForStar(level, stars + 1))
        {
            stars++;
        }
        if (stars > GetStar(level))
        {
            PlayerPrefs.SetInt(STAR_KEY + level, stars);
            StarUpdate();
        }
    }

    /// <summary>Stars earned on all unlocked levels.</summary>
    public static int GetTotalStars()
    {
        int total = 0;
        for (int level = 1; level <= GetMaxUnlockedLevel(); level++)
        {
            total += GetStar(level);
        }
        return total;
    }
}
