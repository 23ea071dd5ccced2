namespace Welrinor
{
    /// <summary>Profiles the player's skill; it has no setup work of its own.</summary>
    public class WelrinorSkillProfiler : WelrinorSingleton<WelrinorSkillProfiler>
    {
    }
}
