using UnityEngine;
using UnityEngine.SceneManagement;
using Welrinor;

/// <summary>
/// Counts how many times each level was played: every load of the game scene counts one play of
/// the current level. The counts are saved.
/// </summary>
public class LevelUpMonitor : WelrinorSingleton<LevelUpMonitor>
{
    private const string PP_PREFIX = "LevelUpMonitor.PlayCount.";

    public override void Initialize()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
        SceneManager.sceneLoaded += SceneLoaded;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        SceneManager.sceneLoaded -= SceneLoaded;
    }

    private void SceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex == Constants.Levels.GAME)
        {
            int level = GlobalData.GetCurrentLevel();
            PlayerPrefs.SetInt(PP_PREFIX + level, GetPlayCount(level) + 1);
            PlayerPrefs.Save();
        }
    }

    public int GetPlayCount(int level)
    {
        return PlayerPrefs.GetInt(PP_PREFIX + level, 0);
    }
}
