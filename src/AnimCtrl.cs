using Spine.Unity;

/// <summary>
/// Animation look-ups on a skeleton, for the figures of the game scene.
/// </summary>
public static class AnimCtrl
{
    /// <summary>
    /// Length in seconds of the named animation, 0 when the skeleton has none of that name.
    /// </summary>
    public static float GetAnimationDuration(SkeletonAnimation skeletonAnimation, string animName)
    {
        return skeletonAnimation.GetAnimationDuration(animName);
    }

    public static bool IsValidAnimation(SkeletonAnimation skeletonAnimation, string animName)
    {
        return skeletonAnimation.IsValidAnimation(animName);
    }
}
