/*
 * Marked obsolete: on enable it calls an empty Refresh, and GetThemeSuffix is never called here.
 */
using UnityEngine;
using Welrinor;

[System.Obsolete("Not using")]
public class BabyBirdThemeAnimator : MonoBehaviour 
{
	void OnEnable()
	{
		Refresh ();
	}

    string GetThemeSuffix()
    {
        // If the scene has no LevelCharacterManager, or the selected bird is purple, this returns
        // the purple fly-away theme name.
        if (WelrinorSingletonScene<LevelCharacterManager>.HasInstance && WelrinorSingletonScene<LevelCharacterManager>.Instance.selectedBabyBird.me != RescueBirdTheme.FlyAway_Bird_Purple)
        {
            return WelrinorSingletonScene<LevelCharacterManager>.Instance.selectedBabyBird.me.ToString();
        }
        else
        {
            return RescueBirdTheme.FlyAway_Bird_Purple.ToString();
        }
    }

	void Refresh()
	{
    }
}
