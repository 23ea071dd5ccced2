/*
 * Each overload passes its kind's folder and the enum value's name to Load, so
 * RescueBirdTheme.FlyAway_Bird_Pink is read from Spine/BabyBirds/FlyAway_Bird_Pink. Nothing is
 * cached, and Resources.Load returns null when no asset has that path.
 */
using Spine.Unity;
using UnityEngine;
using Welrinor;

/// <summary>
/// Loads the Spine skeleton data of each theme from Resources/Spine/&lt;kind&gt;/&lt;theme&gt;.
/// </summary>
public class SpineLoader : WelrinorSingletonSafe<SpineLoader>
{
    public SkeletonDataAsset GetSkeletonData(CharacterTheme theme)
    {
        return Load("Characters/", theme.ToString());
    }

    public SkeletonDataAsset GetSkeletonData(EnemyTheme theme)
    {
        return Load("Enemies/", theme.ToString());
    }

    public SkeletonDataAsset GetSkeletonData(RescueBirdTheme theme)
    {
        return Load("BabyBirds/", theme.ToString());
    }

    public SkeletonDataAsset GetSkeletonData(Animals animal)
    {
        return Load("Animals/", animal.ToString());
    }

    /// <summary>
    /// Neither part is checked, so themeName has to match the asset's name exactly.
    /// </summary>
    private SkeletonDataAsset Load(string folder, string themeName)
    {
        return Resources.Load<SkeletonDataAsset>("Spine/" + folder + themeName);
    }
}
