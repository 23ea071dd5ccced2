using Welrinor;

/// <summary>
/// Stand-in for the Google Analytics service: hits have nowhere to go on this machine.
/// </summary>
public class WelrinorGoogleAnalytics : WelrinorSingleton<WelrinorGoogleAnalytics>
{
    public void SendEventHit(string category, string action, string label = "", int value = -1)
    {
    }

    /// <summary>The highest level the player has reached (sent with every hit).</summary>
    public int GetMaxLevel()
    {
        return LevelPlayerPrefs.GetMaxUnlockedLevel();
    }
}
