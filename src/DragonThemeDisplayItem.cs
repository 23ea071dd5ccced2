using UnityEngine;

/// <summary>
/// The figure of one enemy theme in the theme screen; CharactersUI shows the one matching me.
/// </summary>
public class DragonThemeDisplayItem : MonoBehaviour
{
    public EnemyTheme me;
}
