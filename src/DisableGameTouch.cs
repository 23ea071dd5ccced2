/*
 * While enabled, sets IsGameTouchActive to false on GameplayController every frame, and sets it
 * back to true on disable.
 */
using UnityEngine;
using Welrinor;

public class DisableGameTouch : MonoBehaviour
{

    void Update()
    {
        if (WelrinorSingletonScene<GameplayController>.HasInstance)
        {
            WelrinorSingletonScene<GameplayController>.Instance.IsGameTouchActive = false;
        }
    }

    void OnDisable()
    {
        // The HasInstance checks skip the call when no GameplayController exists.
        if (WelrinorSingletonScene<GameplayController>.HasInstance)
        {
            WelrinorSingletonScene<GameplayController>.Instance.IsGameTouchActive = true;
        }
    }
}
