using UnityEngine;

/// <summary>
/// The figure of one baby bird theme in the theme screen; CharactersUI shows the one matching me.
/// </summary>
public class BabyBirdThemeDisplayItem : MonoBehaviour
{
    public RescueBirdTheme me;
}
