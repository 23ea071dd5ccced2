using UnityEngine;

/// <summary>
/// The figure of one background creature in the theme screen; CharactersUI shows the one matching me.
/// </summary>
public class AnimalItem : MonoBehaviour
{
    public Animals me;
}
