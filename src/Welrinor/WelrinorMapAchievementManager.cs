namespace Welrinor
{
    /// <summary>The map achievements; it has no setup work of its own.</summary>
    public class WelrinorMapAchievementManager : WelrinorSingleton<WelrinorMapAchievementManager>
    {
    }
}
