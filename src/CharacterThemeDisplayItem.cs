using Spine.Unity;
using UnityEngine;

/// <summary>
/// The figure of one character theme; in the theme screen it plays its selection animation,
/// elsewhere its idle.
/// </summary>
public class CharacterThemeDisplayItem : MonoBehaviour
{
    public CharacterTheme me;
    public SkeletonGraphic skeletonGraphic;

    public void Show(bool isThemeUI)
    {
        gameObject.SetActive(true);
        skeletonGraphic.AnimationState.SetAnimation(0, isThemeUI ? "Character_Selection" : AnimName.PlayerAnimation.Idle[0], true);
    }
}
