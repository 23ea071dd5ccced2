/*
 * Debug overlay that draws three buttons at the right edge to play the map, in-game or win music
 * through BgMusicManager.
 */
using UnityEngine;
using Welrinor;

public class BgMusicTest : MonoBehaviour 
{
	void OnGUI() 
	{
		int yPos = Screen.height / 2;
		int ySpacing = 90;
		// The buttons start one spacing below yPos, so the first is centred: a height of 1000 puts
		// them at y 500, 590 and 680.
		yPos -= ySpacing;

		if (GUI.Button(new Rect(Screen.width - 100, yPos + ySpacing, 80, 50), "Map"))
		{
			WelrinorSingletonSafe<BgMusicManager>.Instance.PlayMapClip();
		}
		if (GUI.Button(new Rect(Screen.width - 100, yPos + 2 * ySpacing, 80, 50), "Game"))
		{
			WelrinorSingletonSafe<BgMusicManager>.Instance.PlayGameClip(WelrinorSingleton<ResourceLoader>.Instance.GetAudio("InGame_1"));
		}
		if (GUI.Button(new Rect(Screen.width - 100, yPos + 3 * ySpacing, 80, 50), "Win"))
		{
			WelrinorSingletonSafe<BgMusicManager>.Instance.PlayWinClip();
		}
	}
}
