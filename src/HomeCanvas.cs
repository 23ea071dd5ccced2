using UnityEngine;

/// <summary>
/// Marks the menu scene's main canvas; the loader hides it until the loading screen is gone.
/// </summary>
public class HomeCanvas : MonoBehaviour
{
}
