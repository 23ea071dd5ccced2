using UnityEngine;
using Welrinor;

/// <summary>
/// Marks the menu scene's main canvas; the loader hides it until the loading screen is gone.
/// </summary>
public class HomeCanvas : MonoBehaviour
{
    private void Start()
    {
        if (WelrinorSingletonSafe<BgMusicManager>.HasInstance)
        {
            WelrinorSingletonSafe<BgMusicManager>.Instance.PlayMenuClip();
        }
    }
}
