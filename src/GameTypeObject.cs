/*
 * On enable in a game scene, hides itself unless the current game type matches.
 */
using UnityEngine;
using Welrinor;

public class GameTypeObject : MonoBehaviour
{
	[SerializeField]
	GameType gameType;

	void OnEnable()
	{
		if (Constants.Levels.IsGame() && gameType != WelrinorSingletonScene<GameplayController>.Instance.GameType)
		{
			gameObject.SetActive(false);
		}
	}
}
